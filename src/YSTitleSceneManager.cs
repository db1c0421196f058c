/*
 * Runs the title screen: it resets the current chapter and stage, shows localized texts and
 * animates the title, then loads game data before showing the start button. In local test mode the
 * data comes from project files. Otherwise it fetches the asset info file, then downloads the
 * data, question image and question voice bundles in that order, retrying each until it succeeds,
 * and reads the data tables from the data bundle. The start button leads to the intro or the world
 * map, and Escape opens the quit panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class YSTitleSceneManager : YSSceneManager
{
	#region Definitions

	#endregion
	
	#region Data

	public static YSTitleSceneManager Instance;

	public GameObject m_titleUpperText;
	public GameObject m_titleLowerText;
	public GameObject m_titleFrame;
	public AudioClip m_titleUpperSound;
	public AudioClip m_titleLowerSound;

	public Text m_loadingText;

	public Button m_startButton;
	public Text m_startText;

	public Text m_quitTitleText;
    public Text m_askQuitText;

	public SkeletonAnimation[] m_zombieSkeletonList;

	public AudioClip m_bgm;

	#endregion

    protected override void Awake()
    {
    	base.Awake();
    	
    	Instance = this;

    	// The skip flag disables the start button and begins a scene change from Awake; Start is
    	// still called afterwards.
    	if (YSGameManager.Instance.m_skipTitleSceneForTest)
    	{
			OnStartButtonClicked();
    	}
    }

    IEnumerator Start()
    {
		YSGAManager.Instance.LogScreen(GAScreenCodes.TitleScreen);

		// -1 means no stage is selected; the world map's test shortcut then falls back to the last
		// playable chapter and stage.
		YSPlayerManager.Instance.CurrentChapterIdx = -1;
        YSPlayerManager.Instance.CurrentStageIdx = -1;

		m_startText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Start");

		m_quitTitleText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Quit.Title");
        m_askQuitText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Quit.AskQuit");

		YSSoundManager.Instance.PlayBGM(m_bgm);

		foreach (SkeletonAnimation skeleton in m_zombieSkeletonList)
		{
			YSSpineManager.PlayAnimation(skeleton, CharacterConditionTypes.Zombie.ToString().ToLower() + "_idle", true, null, Random.Range(0f, 2f));
		}

		// Everything revealed later is hidden before the fade-in, so nothing shows early.
		m_titleFrame.SetActive(false);
		m_titleUpperText.SetActive(false);
		m_titleLowerText.SetActive(false);
		m_startButton.gameObject.SetActive(false);
		m_loadingText.text = string.Empty;

		yield return StartCoroutine(YSFadePanel.Instance.CoFadeIn(YSGameManager.Instance.m_sceneFadeInTime));
		yield return new WaitForSeconds(0.5f);

		m_titleUpperText.SetActive(true);
		// MoveFrom starts the text at y 5 and bounces it back to its placed position. The lower
		// text comes in from x 5, and the frame scales up from zero.
		iTween.MoveFrom(m_titleUpperText, iTween.Hash("y", 5, "easetype", iTween.EaseType.easeOutBounce, "time", 0.7f));
		YSSoundManager.Instance.PlayFx(m_titleUpperSound);
		yield return new WaitForSeconds(1f);

		m_titleLowerText.SetActive(true);
		iTween.MoveFrom(m_titleLowerText, iTween.Hash("x", 5, "easetype", iTween.EaseType.easeOutBounce, "time", 0.7f));
		YSSoundManager.Instance.PlayFx(m_titleLowerSound);
		yield return new WaitForSeconds(1f);

		m_titleFrame.SetActive(true);
		iTween.ScaleFrom(m_titleFrame, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBounce, "time", 0.7f));

		if (YSGameManager.Instance.m_useLocalAssetForTest)
		{
			// Load Market Data
			YSMarketDataManager.LoadData("Assets/ServerResources/Data/market_data.txt");

			// Load Character Data
			YSCharacterDataManager.LoadData("Assets/ServerResources/Data/character_data.txt");

			// Load WordInfo Data
			YSWordDataManager.LoadData("Assets/ServerResources/Data/word_data.csv");

			// Load Stage Data And Chapter Data
			for (int i = 0; i < System.Enum.GetNames(typeof(LanguageTypes)).Length; i++)
			{
				// Casting 0 to Length - 1 assumes the LanguageTypes values run from 0 without
				// gaps; each lowercased member name becomes the file suffix.
				YSCampaignStageDataManager.LoadData((LanguageTypes)i, "Assets/ServerResources/Data/campaign_stage_data_" + ((LanguageTypes)i).ToString().ToLower() + ".txt");
			}
		}
		else
		{
			m_loadingText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Loading.LoadingInfo");

			bool isAssetInfoLoadingSuccess = false;
			string assetInfoString = string.Empty;

			// Retries with no pause until a request succeeds, so the title waits on the loading
			// text for as long as that takes.
			while (true)
			{
				// Appending the current time, such as "?12.5", gives each request a different URL.
				WWW www = new WWW(YSGameManager.Instance.m_assetInfoFileUrl + "?" + Time.time.ToString());
				yield return www;

				if (string.IsNullOrEmpty(www.error))
				{
					isAssetInfoLoadingSuccess = true;
					assetInfoString = www.text;
				}

				if (isAssetInfoLoadingSuccess)
				{
					break;
				}
			}

			YSAssetInfoUrlManager.LoadDataFromString(assetInfoString);
			
			// Fixed at 1, so LoadFromCacheOrDownload reuses the cached copy of each bundle once it
			// is stored under that version.
			int assetBundleVersion = 1;

			while(true)
			{
				yield return StartCoroutine(YSAssetBundleManager.LoadAssetBundle(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).DataAssetBundleUrl, assetBundleVersion, m_loadingText, YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Loading.FirstAsset")));
				// The flag reflects only the LoadAssetBundle run just awaited, so each loop checks
				// its own bundle, and the three bundles load one after another.
				if (YSAssetBundleManager.IsAssetDownloadCompleted)
				{
					break;
				}
			}
			while(true)
			{
				yield return StartCoroutine(YSAssetBundleManager.LoadAssetBundle(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).QuestionImagesAssetBundleUrl, assetBundleVersion, m_loadingText, YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Loading.SecondAsset")));
				if (YSAssetBundleManager.IsAssetDownloadCompleted)
				{
					break;
				}
			}
			while(true)
			{
				yield return StartCoroutine(YSAssetBundleManager.LoadAssetBundle(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).QuestionVoicesAssetBundleUrl, assetBundleVersion, m_loadingText, YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Title.Loading.ThirdAsset")));
				if (YSAssetBundleManager.IsAssetDownloadCompleted)
				{
					break;
				}
			}

			// Cleared once all three bundles are loaded; the data tables below are then read by
			// name from the data bundle.
			m_loadingText.text = string.Empty;

			// Load Market Data
			YSMarketDataManager.LoadData((TextAsset)YSAssetBundleManager.LoadAsset(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).DataAssetBundleUrl, "market_data"));

			// Load Character Data
			YSCharacterDataManager.LoadData((TextAsset)YSAssetBundleManager.LoadAsset(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).DataAssetBundleUrl, "character_data"));

			// Load WordInfo Data
			YSWordDataManager.LoadData((TextAsset)YSAssetBundleManager.LoadAsset(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).DataAssetBundleUrl, "word_data"));

			// Load Stage Data And Chapter Data
			for (int i = 0; i < System.Enum.GetNames(typeof(LanguageTypes)).Length; i++)
			{
				YSCampaignStageDataManager.LoadData((LanguageTypes)i, (TextAsset)YSAssetBundleManager.LoadAsset(YSAssetInfoUrlManager.GetAssetBundleUrlInfo(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType).DataAssetBundleUrl, "campaign_stage_data_" + ((LanguageTypes)i).ToString().ToLower()));
			}
		}

		m_loadingText.text = string.Empty;

		m_startButton.gameObject.SetActive(true);
		iTween.ScaleFrom(m_startButton.gameObject, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBounce, "time", 0.5f));
		YSSoundManager.Instance.PlayFx(m_titleUpperSound);
    }

    public void OnStartButtonClicked()
    {
		// Disabling the button first stops a second click from starting another change while the
		// fade runs.
		m_startButton.interactable = false;
		
		// The forced flag sends every start to the intro; otherwise the intro plays only until the
		// player has seen it.
		if (YSGameManager.Instance.m_showIntroForced)
		{
			ToIntroScene();
		}
		else
		{
			if (YSPlayerManager.Instance.IsIntroAleadyPlayed())
			{
				ToWorldMapScene();
			}
			else
			{
				ToIntroScene();
			}
		}
    }

    public void ToWorldMapScene()
    {
		ChangeScene(SceneCodes.WorldMapScene.ToString());
	}

    public void ToIntroScene()
    {
		ChangeScene(SceneCodes.IntroScene.ToString());
	}

    public void OnLogInFacebookButtonClicked()
    {
		YSFacebookManager.Instance.DoLogIn();
    }

    public void OnLogInGuestButtonClicked()
    {
		ToWorldMapScene();
    }

    /// <summary>
    /// On the title screen, Escape opens the quit panel instead of the base class's pause panel.
    /// </summary>
    protected override void ShowQuitDialog()
	{
		YSQuitPanel.Instance.Open();
	}
}
