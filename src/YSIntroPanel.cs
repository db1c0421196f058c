/*
 * Singleton intro screen. Its next button asks for the world map scene and then turns itself off,
 * so repeated taps cannot ask again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YSIntroPanel : YSPanel {
    public static YSIntroPanel Instance;
    public Button m_nextButton;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public void SetNextButtonBounce()
    {
    }

    public void OnNextButtonClicked()
    {
        YSIntroSceneManager.Instance.ToWorldMapScene();
        m_nextButton.interactable = false;
    }
}
