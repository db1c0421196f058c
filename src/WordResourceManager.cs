/*
 * Looks up a word's picture and spoken audio in asset bundles that YSAssetBundleManager has
 * already downloaded, picking the bundle URL from the market and sales country set on
 * YSGameManager. Either result is null when the word names no asset or the lookup finds nothing.
 */
using UnityEngine;

public class WordResourceManager : MonoBehaviour
{
	#region Data

	public static WordResourceManager Instance;

	public string imageFolderPath;
	public string voiceFolderPath;

	#endregion
	
	void Awake()
	{
		Instance = this;
	}

	public Sprite GetWordImage(YSWordInfo wordInfo)
	{
		if (string.IsNullOrEmpty(wordInfo.m_imageName))
        {
            return null;
        }

		Texture2D image = null;

		// With m_useLocalAssetForTest set, nothing is loaded, image stays null and the method
		// returns null.
		if (YSGameManager.Instance.m_useLocalAssetForTest)
    	{
    	}
    	else
    	{
			image = YSAssetBundleManager.LoadAsset(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).QuestionImagesAssetBundleUrl, wordInfo.m_imageName) as Texture2D;
    	}

		if (image == null)
		{
			return null;
		}

		Rect rect = new Rect(0, 0, image.width, image.height);
		// The pivot is the centre at 100 pixels per unit, so a 256 by 128 texture becomes a sprite
		// 2.56 by 1.28 units.
		return Sprite.Create(image, rect, new Vector2(0.5f, 0.5f), 100);
	}

	public AudioClip GetWordVoice(LanguageTypes langType, YSWordInfo wordInfo)
	{
        if (string.IsNullOrEmpty(wordInfo.m_soundName))
        {
            return null;
        }

        AudioClip clip = null;

        if (YSGameManager.Instance.m_useLocalAssetForTest)
    	{
    	}
    	else
    	{
    		// The asset name is the sound name plus "_en", so "apple" loads "apple_en"; langType
    		// plays no part in the lookup.
    		clip = YSAssetBundleManager.LoadAsset(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).QuestionVoicesAssetBundleUrl, wordInfo.m_soundName + "_en") as AudioClip;
        }
        
		return clip;
	}
}
