/*
 * Failure popup whose three buttons exit, restart or revive the stage through YSStageManager, then
 * close the popup.
 */
using UnityEngine;
using DG.Tweening;

public class YSFailedPanel : YSPopUpPanel {
    public static YSFailedPanel Instance;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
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

    public void OnAdButtonClicked()
    {
        // The ad button calls Revive directly; no ad is shown in this class.
        YSStageManager.Instance.Revive();
        Close();
    }
}
