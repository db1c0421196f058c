/*
 * Runs the intro slideshow. Start logs the screen, sets the skip label and waits for the fade-in.
 * Then, after each m_photoShowTime, it slides the next photo 10 units left over half a second.
 * After the last photo the label changes to the start text, and one second later the next button
 * starts bouncing. ToWorldMapScene records the intro as played before leaving.
 */
using UnityEngine;
using System.Collections;

public class YSIntroSceneManager : YSSceneManager
{
	public static YSIntroSceneManager Instance;

	public GameObject[] m_photoList;
	public float m_photoShowTime;

	public UnityEngine.UI.Text m_skipButtonTitleText;



    protected override void Awake()
    {
		base.Awake();

		Instance = this;

		// With the test flag set, the scene change starts during Awake, but Start still runs on
		// this object.
		if( YSGameManager.Instance.m_skipIntroSceneForTest ) this.ChangeScene( "WorldMapScene" );
	}

	IEnumerator Start()
	{
		YSGAManager.Instance.LogScreen( GAScreenCodes.IntroScreen );

		m_skipButtonTitleText.text = YSLocalizationManager.GetText( YSPlayerManager.Instance.CurrentLanguageType, "Intro.Skip" );

		yield return StartCoroutine( YSFadePanel.Instance.CoFadeIn( YSGameManager.Instance.m_sceneFadeInTime ) );

		for( int idx=0; idx<m_photoList.Length; idx++ ) {
			yield return new WaitForSeconds( m_photoShowTime );
			iTween.MoveBy( m_photoList[idx], iTween.Hash("x", -10, "easetype", iTween.EaseType.linear, "time", 0.5f) );
		}

		m_skipButtonTitleText.text = YSLocalizationManager.GetText( YSPlayerManager.Instance.CurrentLanguageType, "Intro.Start" );
		yield return new WaitForSeconds( 1.0f );
		YSIntroPanel.Instance.SetNextButtonBounce();
    }

    public void ToWorldMapScene()
    {
        YSPlayerManager.Instance.SetIntroPlayed();

		this.ChangeScene( "WorldMapScene" );
    }
}
