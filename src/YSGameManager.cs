/*
 * Holds inspector-set settings for the whole game, reached through the static Instance that Awake
 * assigns.
 */
using UnityEngine;


public class YSGameManager : MonoBehaviour 
{
	#region Data

	public static YSGameManager Instance;

	/// <summary>
	/// Together with m_salesCountryType, this picks which asset bundle URLs YSAssetInfoUrlManager
	/// returns.
	/// </summary>
	public MarketTypes m_marketType;
	public SalesCountryTypes m_salesCountryType;

	/// <summary>
	/// The title scene downloads this file with "?" and Time.time appended, and retries until a
	/// request succeeds.
	/// </summary>
	public string m_assetInfoFileUrl;

	/// <summary>
	/// Scenes fade in over m_sceneFadeInTime, and YSSceneManager fades them out over m_sceneFadeOutTime.
	/// </summary>
	public float m_sceneFadeInTime;
	public float m_sceneFadeOutTime;

	public float m_rareCharacterScaleRate;

	public string m_contactEmailAddress;
	public string m_contactEmailTitle;

	public string m_facebookShareImageUrl;

	public int m_baseHintCount;
	public int m_rewardHintCountByAd;
	public int m_rewardHintCountByFacebook;

    public int m_keyCount;

    public AudioClip[] m_maleVoiceList;
    public AudioClip[] m_femaleVoiceList;

    /// <summary>
    /// These are test switches read by the scene managers. m_useLocalAssetForTest reads data from
    /// project files and leaves word images and voices null, and each skip flag sends its scene
    /// straight on.
    /// </summary>
    [Header("Skip Option")]
    public bool m_useLocalAssetForTest;
    public bool m_doNotReduceHintForTest;
    public bool m_setLanguageTypeForTest;
    public LanguageTypes m_testLanguageType;
    
    public bool m_deletePreviousPlayerDataForTest;
    public bool m_doNotUseCDN;
    public bool m_showIntroForced;

	public bool m_skipLogoSceneForTest;
	public bool m_skipTitleSceneForTest;
	
	public bool m_skipIntroSceneForTest;
	public bool m_skipWorldMapSceneForTest;
	
    public bool m_skipUnityAds;
    public bool m_skipAdColony;
    public bool m_skipAdmob;

	#endregion

    void Awake()
    {
		Instance = this;
    }
}
