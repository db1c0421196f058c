/*
 * Stage-clear popup. Open hides all stars, turns off the next button on the last stage of the last
 * chapter, and starts ShowResult. ShowResult reveals one star per remaining life, each with a
 * tween and a sound, then plays the clear sound. The buttons exit, restart or advance through
 * YSStageManager and then close the popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class YSResultPanel : YSPopUpPanel {
	public static YSResultPanel Instance;
    public GameObject[] m_resultStarList;
    public Button m_nextButton;
    public AudioClip m_starMarkFx;
    public AudioClip m_stageClearFx;

    protected void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public override void Open()
    {
        base.Open();

        for (int idx = 0; idx < m_resultStarList.Length; idx++)
        {
            m_resultStarList[idx].SetActive(false);
        }

        // Both tests must hold: with 3 chapters of 10 stages, the button turns off only at chapter
        // index 2, stage index 9.
        if (YSPlayerManager.Instance.CurrentChapterIdx >= YSCampaignStageDataManager.GetChapterCount(YSPlayerManager.Instance.CurrentLanguageType) - 1 &&
            YSPlayerManager.Instance.CurrentStageIdx >= YSCampaignStageDataManager.GetStageCount(YSPlayerManager.Instance.CurrentLanguageType, YSPlayerManager.Instance.CurrentChapterIdx) - 1)
        {
            m_nextButton.interactable = false;
        }

        StartCoroutine(ShowResult());
    }

    IEnumerator ShowResult()
    {
        // Waits half a second before the first star appears.
        yield return new WaitForSeconds(0.5f);

        for (int idx = 0; idx < m_resultStarList.Length; idx++)
        {
            // Stars with an index below the remaining lives appear 0.35 s apart: with 2 lives and
            // 3 stars, two stars show, and skipped stars add no wait.
            if(idx < YSStageManager.Instance.Life.RemainLife)
            {
                m_resultStarList[idx].SetActive(true);
                // Scaling from y of zero makes each star grow vertically.
                iTween.ScaleFrom(m_resultStarList[idx], iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutElastic, "time", 0.1f));
                YSSoundManager.Instance.PlayFx(m_starMarkFx);

                yield return new WaitForSeconds(0.35f);
            }
        }

        YSSoundManager.Instance.PlayFx(m_stageClearFx);
    }
    public void OnExitButtonClicked()
    {
        YSStageManager.Instance.ExitStage();
        Close();
    }

    public void OnRestartButtonClicked()
    {
        YSStageManager.Instance.RestartStage();
        Close();
    }

    public void OnNextButtonClicked()
    {
        YSStageManager.Instance.NextStage();
        Close();
    }
}
