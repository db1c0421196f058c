/*
 * One collection cell for a word. When the player has the word in the current language, it shows
 * the word's image and localized text; otherwise it shows a lock. PlayVoice uses the same unlock
 * test.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YSCollectedWordItem : MonoBehaviour {
    public YSWordInfo m_wordInfo;
    public Image m_lockImage;
    public Image m_iconImage;
    public Text m_text;

    public void Refresh()
    {
        if(m_wordInfo != null && YSPlayerManager.Instance.HasWord(YSPlayerManager.Instance.CurrentLanguageType, m_wordInfo.m_key)) // Unlock Word
        {
            m_iconImage.gameObject.SetActive(true);
            
            Sprite image = WordResourceManager.Instance.GetWordImage(m_wordInfo);

            // If no image is found, the cell keeps whatever sprite it showed before.
            if(image != null)
            {
                m_iconImage.sprite = image;
            }
            
            m_text.text = m_wordInfo.GetLocalizedWordString(YSPlayerManager.Instance.CurrentLanguageType);

            m_lockImage.gameObject.SetActive(false);
        }
        else // Lock Word
        {
            m_text.text = string.Empty;
            m_iconImage.gameObject.SetActive(false);
            m_lockImage.gameObject.SetActive(true);
        }
    }

    public void PlayVoice()
    {
        // Locked words stay silent, and a missing clip is skipped.
        if(m_wordInfo != null && YSPlayerManager.Instance.HasWord(YSPlayerManager.Instance.CurrentLanguageType, m_wordInfo.m_key))
        {
            AudioClip wordVoice = WordResourceManager.Instance.GetWordVoice(YSPlayerManager.Instance.CurrentLanguageType, m_wordInfo);

            if (wordVoice != null)
                YSSoundManager.Instance.PlayFx(wordVoice);
        }
    }
}
