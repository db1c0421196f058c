// Stand-in for 2D Toolkit (tk2d): sprites, animators and UI items keep what the scripts set; a UI
// item's click passes only while a tk2dUIManager is enabled.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object { }

public class tk2dSpriteCollection : UnityEngine.Object
{
	public tk2dSpriteCollectionData spriteCollection;
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;
	public bool Playing;
	public void Play(string name) { clipName = name; Playing = true; }
	public void Stop() { Playing = false; }
}

public class tk2dUIManager : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnClickUIItem;

	public bool IsClickable
	{
		get
		{
			tk2dUIManager manager = FindObjectOfType<tk2dUIManager>();
			return enabled && gameObject.activeInHierarchy && manager != null && manager.enabled;
		}
	}

	/// <summary>A touch down and up on the item; false when it does not pass.</summary>
	public bool Click()
	{
		if (!IsClickable) return false;
		if (OnDownUIItem != null) OnDownUIItem(this);
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		return true;
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public bool IsOn { get; set; }
}

public class tk2dUIMultiStateToggleButton : MonoBehaviour
{
	public int Index { get; set; }
}
