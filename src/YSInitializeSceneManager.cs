/*
 * Startup step: logs the screen, turns off multi-touch, loads the localization resource for every
 * language, then opens the title scene. Resource paths use the lowercased enum name, for example
 * Localizations/localization_ar for AR.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YSInitializeSceneManager : MonoBehaviour 
{
	void Awake()
	{
    }

	void Start()
	{
		YSGAManager.Instance.LogScreen( GAScreenCodes.InitializeScreen );

		Input.multiTouchEnabled = false;

        for( int idx=0; idx<System.Enum.GetNames(typeof(LanguageTypes)).Length; idx++ ) {
			YSLocalizationManager.LoadData( (LanguageTypes)idx, "Localizations/localization_" + ( (LanguageTypes)idx ).ToString().ToLower() );
        }

		SceneManager.LoadScene( "TitleScene" );
    }
}
