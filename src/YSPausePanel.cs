/*
 * Pause popup. Opening it freezes game time and pauses the music, and closing it sets the time
 * scale back to 1 and resumes the music. The exit button closes the popup before asking for the
 * previous scene, so time is running again when the scene changes.
 */
using UnityEngine;

public class YSPausePanel : YSPopUpPanel {
	public static YSPausePanel Instance;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void Open()
    {
        base.Open();
        // A time scale of 0 stops scaled time, including deltaTime-driven motion and
        // WaitForSeconds.
        Time.timeScale = 0f;
        YSSoundManager.Instance.PauseBGM();
    }

    public override void Close()
    {
        Time.timeScale = 1f;
        YSSoundManager.Instance.ResumeBGM();
        base.Close();
    }

    public void OnExitSceneButtonClicked()
    {
        Close();

        YSSceneManager.CurrentSceneManager.ToPrevScene();
    }

    public void OnResumeButtonClicked()
    {
        Time.timeScale = 1f;
        Close();
    }
}
