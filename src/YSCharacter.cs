using UnityEngine;

/// <summary>
/// The battle's character: its code and condition, and the skin and animations of its skeleton.
/// </summary>
public class YSCharacter : MonoBehaviour
{
	#region Data

	public SkeletonAnimation m_skeletonAnimation;

	CharacterCodes m_characterCode;
	CharacterConditionTypes m_conditionType;

	#endregion

	public CharacterCodes CharacterCode
	{
		get { return m_characterCode; }
		set { m_characterCode = value; }
	}

	public CharacterConditionTypes ConditionType
	{
		get { return m_conditionType; }
		set { m_conditionType = value; }
	}

	public void SetSkin(string skinName)
	{
		m_skeletonAnimation.skeleton.SetSkin(skinName);
	}

	public void PlayBodyAnimation(string animationName, bool loop = true, Spine.AnimationState.CompleteDelegate endCallback = null)
	{
		YSSpineManager.PlayAnimation(m_skeletonAnimation, animationName, loop, endCallback);
	}
}
