/*
 * Quit-confirmation popup: one button quits the application and the other just closes the popup.
 */
using UnityEngine;

public class YSQuitPanel : YSPopUpPanel {
	public static YSQuitPanel Instance;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public void OnQuitButtonClicked()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

    public void OnResumeButtonClicked()
    {
        Close();
    }
}
