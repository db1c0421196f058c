/*
 * Sets up the battle scene. Start logs the screen, plays the scene's music, closes the result,
 * failure, pause, shop and stage-start panels, and clears the fade at once. The restart and
 * world-map calls switch scenes by name through the base manager.
 */
using UnityEngine;
using System.Collections;

public class YSBattleSceneManager : YSSceneManager
{
	public static YSBattleSceneManager Instance;

    public Camera m_stageCamera;

    public AudioClip m_bgm;



	protected override void Awake()
	{
		base.Awake();

		Instance = this;
    }

	IEnumerator Start()
	{
		YSGAManager.Instance.LogScreen( GAScreenCodes.BattleScreen );

		YSSoundManager.Instance.PlayBGM( m_bgm );

		YSResultPanel.Instance.Close();
		YSFailedPanel.Instance.Close();
		YSPausePanel.Instance.Close();
		YSShopPanel.Instance.Close();
		YSStageStartPanel.Instance.Close();

		YSFadePanel.Instance.FadeOutImmediately();

		yield return null;
	}

	protected override void Update()
	{
        base.Update();
	}

	public override void RefreshAllUI()
	{
		base.RefreshAllUI();

		// The battle hint is refreshed after the shared UI refresh.
		YSBattlePanel.Instance.RefreshHint();
	}

	public void RestartScene()
	{
		this.ChangeScene( "BattleScene" );
	}

	public void ToWorldMapScene()
	{
		this.ChangeScene( "WorldMapScene" );
	}
}
