/*
 * Runs the world map scene: it logs the screen, starts its music, closes the shop, collection,
 * setting and quit panels, then fades in. It offers scene changes to battle, title and intro, and
 * Escape returns to the title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class YSWorldMapSceneManager : YSSceneManager
{
	#region Definitions

	#endregion
	
	#region Data

	public static YSWorldMapSceneManager Instance;

	public AudioClip m_bgm;
	
	#endregion

    protected override void Awake()
    {
    	base.Awake();
    	Instance = this;

		// Test shortcut: loads the battle of the stage the map would show (the last playable one
		// when none is selected) directly without a fade; disabled, this object runs no Start.
		if (YSGameManager.Instance.m_skipWorldMapSceneForTest)
    	{
			enabled = false;
			// The chapter is resolved before the stage because the stage fallback needs the
			// chapter. With both at -1, the last playable chapter is chosen first, then that
			// chapter's last playable stage.
			YSPlayerManager.Instance.CurrentChapterIdx = (YSPlayerManager.Instance.CurrentChapterIdx == -1) ? YSPlayerManager.Instance.GetLastPlayableChapterIdx() : YSPlayerManager.Instance.CurrentChapterIdx;
			YSPlayerManager.Instance.CurrentStageIdx = (YSPlayerManager.Instance.CurrentStageIdx == -1) ? YSPlayerManager.Instance.LastPlayableStageIdx(YSPlayerManager.Instance.CurrentChapterIdx) : YSPlayerManager.Instance.CurrentStageIdx;
			SceneManager.LoadScene(SceneCodes.BattleScene.ToString());
			return;
    	}
    }

    IEnumerator Start()
	{
		YSGAManager.Instance.LogScreen(GAScreenCodes.WorldMapScreen);

		YSSoundManager.Instance.PlayBGM(m_bgm);

		// Closing each panel first makes the scene fade in with none of these panels open.
		YSShopPanel.Instance.Close();
		YSMyCollectionPanel.Instance.Close();
		YSSettingPanel.Instance.Close();
		YSQuitPanel.Instance.Close();
		
		yield return StartCoroutine(YSFadePanel.Instance.CoFadeIn(YSGameManager.Instance.m_sceneFadeInTime));
		yield return null;
	}

	public override void RefreshAllUI()
	{
		base.RefreshAllUI();
		
		YSWorldMapPanel.Instance.RefreshHint();
	}

	public void ToBattleScene()
	{
		ChangeScene(SceneCodes.BattleScene.ToString());
	}

	public void ToTitleScene()
	{
		ChangeScene(SceneCodes.TitleScene.ToString());
	}

	public void ToIntroScene()
	{
		ChangeScene(SceneCodes.IntroScene.ToString());
	}

    protected override void ShowQuitDialog()
	{
    	ToTitleScene();
	}
}
