/*
 * Plays the logo intro: it fades in, bounces three logo parts into place with staggered delays,
 * plays a sound, holds, fades out and loads the initialize scene. With the skip test flag set, it
 * loads that scene at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class YSLogoSceneManager : YSSceneManager
{
	#region Definitions

	#endregion
	
	#region Data

	public static YSLogoSceneManager Instance;

	public GameObject m_logoPartBody;
	public GameObject m_logoPartUpperText;
	public GameObject m_logoPartLowerText;
	public AudioClip m_logoSound;
	public float m_fadeInTime;
	public float m_fadeOutTime;

    #endregion

    protected override void Awake()
    {
    	base.Awake();
    	Instance = this;

    	// Sets a fixed full-screen portrait resolution of 720 by 1280.
    	Screen.SetResolution(720, 1280, true);
    }

    private void Start()
    {
    	if (YSGameManager.Instance.m_skipLogoSceneForTest)
    	{
			SceneManager.LoadScene(SceneCodes.InitializeScene.ToString());
			return;
    	}

		StartCoroutine(ShowLogo());
    }

    IEnumerator ShowLogo()
    {
		yield return StartCoroutine(YSFadePanel.Instance.CoFadeIn(m_fadeInTime));

		// Delays of 0.5, 0.7 and 0.9 s with 0.7 s tweens mean the last part settles 1.6 s after
		// the fade-in. The sound plays at 0.3 s and the fade-out starts at 4.3 s.
		iTween.MoveTo(m_logoPartBody, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBounce, "delay", 0.5f, "time", 0.7f));
		iTween.MoveTo(m_logoPartUpperText, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBounce, "delay", 0.7f, "time", 0.7f));
		iTween.MoveTo(m_logoPartLowerText, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBounce, "delay", 0.9f, "time", 0.7f));
		yield return new WaitForSeconds(0.3f);
		YSSoundManager.Instance.PlayFx(m_logoSound);
		yield return new WaitForSeconds(4f);

		yield return StartCoroutine(YSFadePanel.Instance.CoFadeOut(m_fadeOutTime));

		SceneManager.LoadScene(SceneCodes.InitializeScene.ToString());
    }
}
