/*
 * One collection cell for a character code. If the player owns that character in the current
 * language, it shows the character's name and its Spine skeleton with the human skin playing a
 * hello animation. Otherwise it shows only a lock image. PlayHelloVoice plays a random voice clip
 * from the list for the character's sex, but only while the skeleton is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class YSCollectedCharacterItem : MonoBehaviour {
    public CharacterCodes m_characterCode;
    public Image m_lockImage;
    public SkeletonAnimation m_characterSkeleton;
    public Text m_text;

    public void Refresh()
    {
        // None is shown as locked, so a reused item keeps nothing of what it showed last. Unlock
        // state is checked per language, so the same character can be locked in one language and
        // unlocked in another.
        if (m_characterCode != CharacterCodes.None && YSPlayerManager.Instance.HasCharacter(YSPlayerManager.Instance.CurrentLanguageType, m_characterCode)) // UnLock Character
        {
            m_text.text = YSCharacterDataManager.GetCharacterName(m_characterCode);
            m_characterSkeleton.gameObject.SetActive(true);

            // The skeleton is activated above first, because PlayHelloAnimation plays nothing
            // while it is inactive.
            PlayHelloAnimation();

            // Skin setting
            string humanSkinName = m_characterCode.ToString().ToLower() + "_" + CharacterConditionTypes.Human.ToString().ToLower();

            m_characterSkeleton.skeleton.SetSkin(humanSkinName);

            m_lockImage.gameObject.SetActive(false);
        }
        else // Lock Character
        {
            m_text.text = string.Empty;
            m_characterSkeleton.gameObject.SetActive(false);

            m_lockImage.gameObject.SetActive(true);
        }
    }

    public void PlayHelloAnimation()
    {
        // Locked cells hide the skeleton, so they play no animation.
        if(m_characterSkeleton.gameObject.activeSelf)
        {
            // The same animation name is used for every character.
            YSSpineManager.PlayAnimation(m_characterSkeleton, CharacterConditionTypes.Human.ToString().ToLower() + "_hello", false);
        }
    }

    public void PlayHelloVoice()
    {
        if(m_characterSkeleton.gameObject.activeSelf)
        {
            // A Female character uses the female list, and any other value uses the male list.
            if (YSCharacterDataManager.GetCharacterInfo(m_characterCode).m_sex == SexTypes.Female)
            {
                // A null or empty list plays nothing. Random.Range with ints excludes its maximum,
                // so the index runs from 0 to Length - 1.
                if (YSGameManager.Instance.m_femaleVoiceList != null && YSGameManager.Instance.m_femaleVoiceList.Length > 0)
                    YSSoundManager.Instance.PlayFx(YSGameManager.Instance.m_femaleVoiceList[Random.Range(0, YSGameManager.Instance.m_femaleVoiceList.Length)]);
            }
            else
            {
                if (YSGameManager.Instance.m_maleVoiceList != null && YSGameManager.Instance.m_maleVoiceList.Length > 0)
                    YSSoundManager.Instance.PlayFx(YSGameManager.Instance.m_maleVoiceList[Random.Range(0, YSGameManager.Instance.m_maleVoiceList.Length)]);
            }
        }
    }
}
