/*
 * Shop popup that lists purchasable hint packs and offers free hints for a Facebook share or a
 * rewarded video ad. Start builds one scroll item per store product. Update re-checks every frame
 * whether sharing is still allowed and whether an ad is ready, and sets the buttons' interactable
 * state. Each reward path adds hints to YSPlayerManager, saves, and refreshes the UI of the
 * current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class YSShopPanel : YSPopUpPanel
{
	public static YSShopPanel Instance;

	public Object m_hintIAPScrollItemPrefab;
	public Transform m_iapContentTransform;

	public Button m_shareButton;
	public Button m_shareSubButton;
	public Button m_adButton;
	public Button m_adSubButton;

	public Text m_titleText;
	public Text m_getFreeHintsText;
	public Text m_getMoreHintsText;
	public Text m_shareText;
	public Text m_watchAdsText;

	protected void Awake()
	{
		base.Awake();

		Instance = this;
	}

	private void Start()
	{
		m_titleText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.Title");
		m_getFreeHintsText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.GetFreeHints");
		m_getMoreHintsText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.GetMoreHints");
		m_shareText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.Share");
		m_watchAdsText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.WatchAds");

		// Without a product list, the shop shows no purchase items.
		if(YSIAPManager.Instance.GetProductList() != null)
		{
			for(int i = 0 ; i < YSIAPManager.Instance.GetProductList().Length ; i++)
			{
				// Product i takes its icon and amount from index i of the manager's lists. Those
				// lists must be at least as long as the product list.
				var product = YSIAPManager.Instance.GetProductList()[i];

				GameObject iapItemObj = (GameObject) Instantiate(m_hintIAPScrollItemPrefab);

				// set item id
				iapItemObj.transform.SetParent(m_iapContentTransform);
				// Scale and position are reset after parenting, so each item sits at the content's
				// scale and origin.
				iapItemObj.transform.localScale = Vector3.one;
				iapItemObj.transform.localPosition = Vector3.zero;
				YSHintIAPScrollItem iapScrollItem = iapItemObj.GetComponent<YSHintIAPScrollItem>();
				iapScrollItem.m_iapItemId = product.definition.id;
				
				iapScrollItem.m_iconImage.sprite = YSIAPManager.Instance.m_consumableProductIconList[i];
				// An amount of 5 is shown as "x5".
				iapScrollItem.m_amountText.text = "x" + YSIAPManager.Instance.m_consumableProductAmountList[i].ToString();
				// The price string comes from the store's localized metadata.
				iapScrollItem.m_priceText.text = product.metadata.localizedPriceString;
			}
		}
	}

	public override void Open()
	{
		base.Open();
		
		// A screen view is logged on every open.
		YSGAManager.Instance.LogScreen("상점");
	}

	void Update()
	{
		// for sharing
		if(YSPlayerManager.Instance.IsFacebookAleadyShared())
		{
			m_shareButton.interactable = false;
			m_shareSubButton.interactable = false;
		}
		else
		{
			m_shareButton.interactable = true;
			m_shareSubButton.interactable = true;
		}

		// for ads
		if(!YSGameManager.Instance.m_skipUnityAds && YSUnityAdsManager.Instance.IsReadyRewardVideoAd())
		{
			m_adButton.interactable = true;
			m_adSubButton.interactable = true;
		}
		else if(!YSGameManager.Instance.m_skipAdColony && YSAdColonyManager.Instance.IsReadyRewardVideoAd())
		{
			m_adButton.interactable = true;
			m_adSubButton.interactable = true;
		} 
		else
		{
			m_adButton.interactable = false;
			m_adSubButton.interactable = false;
		}
	}

	public void OnFacebookButtonClicked()
	{
		// Sharing is rewarded only once. After SetFacebookShared, this check and Update block
		// further shares.
		if(!YSPlayerManager.Instance.IsFacebookAleadyShared())
		{
			YSFacebookManager.Instance.DoFeedShare(string.Empty, 
			                                        YSMarketDataManager.GetInstallUrl(YSGameManager.Instance.m_marketType, YSGameManager.Instance.m_salesCountryType), 
			                                        YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.Facebook.Title"), 
			                                        string.Empty, 
			                                        YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Shop.Facebook.Description"), 
			                                        YSGameManager.Instance.m_facebookShareImageUrl, 
			                                        string.Empty);
			
			// earn hint as a reward
			YSPlayerManager.Instance.RemainHintCount += YSGameManager.Instance.m_rewardHintCountByFacebook;
			// save
			YSPlayerManager.Instance.SaveData();
			
			// refresh
			YSSceneManager.CurrentSceneManager.RefreshAllUI();

			YSGAManager.Instance.LogEvent("Free", "Share", string.Empty, 0);
			
			// The shared flag is set last, after the reward has been saved and logged.
			YSPlayerManager.Instance.SetFacebookShared();
		}
	}
	
	public void OnWatchAdsButtonClicked()
	{
		// The click is logged even when no ad turns out to be ready.
		YSGAManager.Instance.LogEvent("Free", "Watch Ads", string.Empty, 0);
		
		// This uses the same Unity-Ads-then-AdColony priority as Update. If neither is ready,
		// nothing happens.
		if(!YSGameManager.Instance.m_skipUnityAds && YSUnityAdsManager.Instance.IsReadyRewardVideoAd())
		{
			YSUnityAdsManager.Instance.ShowRewardVideoAd(OnRewardAdFinished);
		}
		else if(!YSGameManager.Instance.m_skipAdColony && YSAdColonyManager.Instance.IsReadyRewardVideoAd())
		{
			YSAdColonyManager.Instance.ShowRewardVideoAd(OnRewardAdFinished);
		}
	}
	
	void OnRewardAdFinished()
	{
		// The counting animation must read the old count before it is raised. For example, 3 hints
		// plus a reward of 2 counts from 3 to 5 over 2 seconds.
		YSSceneManager.CurrentSceneManager.HintCounting(YSPlayerManager.Instance.RemainHintCount,
		                                                YSPlayerManager.Instance.RemainHintCount + YSGameManager.Instance.m_rewardHintCountByAd, 2.0f);
		
		// earn hint as a reward;
		YSPlayerManager.Instance.RemainHintCount += YSGameManager.Instance.m_rewardHintCountByAd;
		// save
		YSPlayerManager.Instance.SaveData();
		
		// refresh
		YSSceneManager.CurrentSceneManager.RefreshAllUI();
	}
}
