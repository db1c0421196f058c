/*
 * Singleton battle HUD that draws the vaccine gauge, the life icons and the remaining hint count.
 * Update refreshes the hint text every frame from YSPlayerManager, so the label follows any change
 * to the count. The hint button spends one hint through YSStageManager, or opens the shop when
 * none are left. The pause button opens the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class YSBattlePanel : YSPanel {
	/// <summary>
	/// Assigned in Awake, so it can only be reached after this panel has awakened; a later instance
	/// replaces it.
	/// </summary>
	public static YSBattlePanel Instance;
    public Image m_vaccineGaugeFrameImage;
    public Image m_vaccineGaugeBarImage;
    public LifeIcon[] m_lifeIconList;
    public Text m_hintText;
    public Image m_hintPlusIconImage;
    public YSNumberCounting m_hintCounting;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected void Update()
    {
        RefreshHint();
    }

    public void RefreshVaccineGauge(float maxValue, float currentValue)
    {
        // The ratio becomes the bar's fill: for example, 30 of 120 fills a quarter of the bar.
        // Unity clamps fillAmount to the range 0 to 1.
        m_vaccineGaugeBarImage.fillAmount = currentValue / maxValue;
    }

    public void RefreshLifeIcons(int lifeCount)
    {
        // Icons whose index is below lifeCount are shown and the rest are hidden: with 3 icons and
        // lifeCount 2, the first two show.
        for (int idx = 0; idx < m_lifeIconList.Length; idx++)
        {
            if (idx < lifeCount)
                m_lifeIconList[idx].gameObject.SetActive(true);
            else
                m_lifeIconList[idx].gameObject.SetActive(false);
        }
    }

    public void HideLifeIcons()
    {
        for (int idx = 0; idx < m_lifeIconList.Length; idx++)
        {
            m_lifeIconList[idx].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. Icons pop in 0.2 s apart, so with 3 icons the coroutine
    /// ends at 0.6 s, while the last 0.8 s tween runs until 1.2 s.
    /// </summary>
    public IEnumerator PlaceLifeIcons()
    {
        for(int idx = 0; idx < m_lifeIconList.Length; idx++)
        {
            m_lifeIconList[idx].gameObject.SetActive(true);
            iTween.ScaleFrom(m_lifeIconList[idx].gameObject, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.8f));
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void RefreshHint()
    {
        m_hintText.text = YSPlayerManager.Instance.RemainHintCount.ToString();

        // At zero or below, the plus icon tells the player that tapping the hint button opens the
        // shop.
        if(YSPlayerManager.Instance.RemainHintCount <= 0)
        {
            m_hintPlusIconImage.gameObject.SetActive(true);
        }
        else
        {
            m_hintPlusIconImage.gameObject.SetActive(false);
        }
    }

    public void OnPauseButtonClicked()
    {
        YSPausePanel.Instance.Open();
    }

    public void OnHintButtonClicked()
    {
        // Taps are ignored while the stage reports the current question as invalid.
        if (YSStageManager.Instance.IsQuetionInvalid())
            return;

        if(YSPlayerManager.Instance.RemainHintCount > 0)
        {
            YSStageManager.Instance.Hint();

            // The test flag keeps the count unchanged, but the data is still saved.
            if (!YSGameManager.Instance.m_doNotReduceHintForTest)
                YSPlayerManager.Instance.RemainHintCount -= 1;

            YSPlayerManager.Instance.SaveData();
        }
        else
        {
            YSShopPanel.Instance.Open();
        }
    }

    public void HintCounting(float startValue, float endValue, float time)
    {
        // Hands the count-up animation to the YSNumberCounting component.
        m_hintCounting.StartCounting(startValue, endValue, time);
    }
}
