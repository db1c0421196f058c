/*
 * World map HUD that shows localized button text and the player's hint count, and opens the
 * collection, shop and settings popups. The hint count can be set at once with RefreshHint or
 * animated with HintCounting.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSWorldMapPanel : YSPanel
{
	public static YSWorldMapPanel Instance;

	// common UI components.
	public Text m_myCollectionButtonText;
	public Text m_hintCountText;
	public YSNumberCounting m_hintCounting;

	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}
	
	void Start ()
	{
		m_myCollectionButtonText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.MyCollectionButtonTitle");

		// The hint count is shown once at start. Later changes need RefreshHint or HintCounting.
		RefreshHint();
	}
	
	void Update ()
	{
	
	}

	public void OnMyCollectionButtonClicked()
	{
		YSMyCollectionPanel.Instance.Open();
	}

	public void OnHintButtonClicked()
	{
		YSShopPanel.Instance.Open();
	}

	public void OnSettingButtonClicked()
	{
		YSSettingPanel.Instance.Open();
	}

	public void RefreshHint()
	{
		// Sets the count at once, with no animation.
		m_hintCountText.text = YSPlayerManager.Instance.RemainHintCount.ToString();
	}
	
	public void HintCounting(float startValue, float endValue, float time)
	{
		// Animates the shown number from startValue to endValue over time seconds.
		m_hintCounting.StartCounting(startValue, endValue, time);
	}
}
