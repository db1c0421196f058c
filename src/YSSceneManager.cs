/*
 * Base class for each scene's manager. It handles the Escape key, fades out before loading another
 * scene and unloads all asset bundles on quit. A static flag, shared by every manager, blocks a
 * second scene change while one is running; the next scene manager's Awake clears it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class YSSceneManager : MonoBehaviour 
{
	#region Definitions
    
	#endregion

    #region Data

    public SceneCodes m_prevSceneCode;

	public static bool m_isDuringSceneChange;

	#endregion

	public static YSSceneManager CurrentSceneManager
	{
		get
		{
			// Searches the loaded scenes on every access and returns the first YSSceneManager
			// found, or null.
			return FindObjectOfType<YSSceneManager>();
		}
	}

    protected virtual void Awake()
    {
		m_isDuringSceneChange = false;
    }

	protected virtual void Update()
	{
		// Escape is ignored during a scene change, and an open popup takes priority over the quit
		// dialog. Subclasses choose that dialog by overriding ShowQuitDialog.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (m_isDuringSceneChange)
			{
				return;
			}

			// If poped a popup, then close.
			if (YSPopUpPanelManager.Instance.Back())
			{
				return;
			}

			// Toggle quit panel.
			ShowQuitDialog();
		}
	}

	public void OnApplicationQuit()
	{
		YSAssetBundleManager.UnloadAllAssetBundles();
	}

	protected virtual void ShowQuitDialog()
	{
		YSPausePanel.Instance.Open();
	}

	public void ToPrevScene()
	{
		ChangeScene(m_prevSceneCode.ToString());
	}

    public virtual void RefreshAllUI()
    {
    }

    public void ChangeScene(string sceneName)
    {
    	StartCoroutine(CoChangeScene(sceneName));
    }

    IEnumerator CoChangeScene(string sceneName)
    {
    	// Later calls during a running change do nothing, so repeated requests start no second
    	// load.
    	if (m_isDuringSceneChange == false)
    	{
	    	m_isDuringSceneChange = true;

	    	if (YSFadePanel.Instance != null)
	    	{
				yield return StartCoroutine(YSFadePanel.Instance.CoFadeOut(YSGameManager.Instance.m_sceneFadeOutTime));
	    	}
			
			SceneManager.LoadScene(sceneName);
    	}
    }

    public void HintCounting(float startValue, float endValue, float time)
    {
    	if (YSWorldMapPanel.Instance != null)
    	{
    		YSWorldMapPanel.Instance.HintCounting(startValue, endValue, time);
    	}

    	if (YSBattlePanel.Instance != null)
    	{
    		YSBattlePanel.Instance.HintCounting(startValue, endValue, time);
    	}
    }
}
