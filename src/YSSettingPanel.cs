/*
 * Settings popup that reflects and changes sound volumes, language, contact mail and the intro
 * scene. Open copies the saved sound levels and language into the toggles and dropdown. Handlers
 * write user changes back to YSSoundManager or YSPlayerManager. A language change is only applied
 * after the user confirms it in a dialog, and applying it reloads the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class YSSettingPanel : YSPopUpPanel {

	public static YSSettingPanel Instance;
	public UnityEngine.UI.Toggle m_bgmToggleButton;
	public UnityEngine.UI.Toggle m_fxToggleButton;

	// dropdown
	public UnityEngine.UI.Dropdown m_languageDropdown;
	
	// init texts
	public UnityEngine.UI.Text m_titleText;
	public UnityEngine.UI.Text m_bgmText;
	public UnityEngine.UI.Text m_fxText;
	public UnityEngine.UI.Text m_languageText;
	public UnityEngine.UI.Text m_contactUsText;
	public UnityEngine.UI.Text m_introText;
	
	// language
	public UnityEngine.UI.Image m_flagImage;
	// temporary variables //
	// language change notice
	LanguageTypes m_selectedLanguageType;
	
	protected void Awake()
	{
		// The base setup runs before this panel registers itself as the static Instance.
		base.Awake();
		
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// init texts
		m_titleText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.Title");
		// Texts are localized once, at Start. After a confirmed language change the title scene is
		// reloaded, so they are rebuilt then.
		m_bgmText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.BGM");
		m_fxText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.FX");
		m_languageText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.Language");
		m_contactUsText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.ContactUs");
		m_introText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.Intro");
	}
	
	public override void Open()
	{
		base.Open();
		
		// Any nonzero level counts as on. For example, a level of 3 shows the toggle as on.
		if(YSSoundManager.Instance.BGMVolumeLevel == 0)
		{
			m_bgmToggleButton.isOn = false;
		}
		else
		{
			m_bgmToggleButton.isOn = true;
		}
		
		if(YSSoundManager.Instance.FXVolumeLevel == 0)
		{
			m_fxToggleButton.isOn = false;
		}
		else
		{
			m_fxToggleButton.isOn = true;
		}
		
		// The dropdown index is the LanguageTypes value, so the option order must match the enum
		// order.
		m_languageDropdown.value = (int)YSPlayerManager.Instance.CurrentLanguageType;
		
		// The flag shows the image of the selected dropdown option.
		m_flagImage.sprite = m_languageDropdown.options[m_languageDropdown.value].image;
	}

	public void OnBgmToggleButtonClicked()
	{
		if(m_bgmToggleButton.isOn)
		{
			// Turning the toggle on always sets the maximum level. It does not restore an earlier
			// partial level.
			YSSoundManager.Instance.BGMVolumeLevel = YSSoundManager.MaxVolumeLevel;
		}
		else
		{
			YSSoundManager.Instance.BGMVolumeLevel = 0;
		}

		// Each toggle change is saved immediately.
		YSSoundManager.Instance.SaveVolumeLevels();

	}

	public void OnFxToggleButtonClicked()
	{
		if(m_fxToggleButton.isOn)
		{
			YSSoundManager.Instance.FXVolumeLevel = YSSoundManager.MaxVolumeLevel;
		}
		else
		{
			YSSoundManager.Instance.FXVolumeLevel = 0;
		}
		
		YSSoundManager.Instance.SaveVolumeLevels();
	}
	
	public void OnLanguageDropdownValueChangedClicked()
	{
		m_selectedLanguageType = (LanguageTypes) (m_languageDropdown.value);
		
		// Setting the dropdown value in code also raises this callback in Unity when the value
		// changes. This early return keeps those resets from opening the dialog again.
		if(m_selectedLanguageType == YSPlayerManager.Instance.CurrentLanguageType)
		{
			return;
		}
		
		// An index at or past the enum count has no language. The dropdown snaps back to the
		// current language.
		if(m_languageDropdown.value < Enum.GetNames(typeof(LanguageTypes)).Length)
		{			
			YSDialogPanel.Instance.Open( YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.Setting.SwitchLanguageNotice.Notice"), 
			                            OnLanguageChangeConfirmed, OnLanguageChangeCanceled);
		}
		else
		{
			// move dropdown value to current language type.
			m_languageDropdown.value = (int)YSPlayerManager.Instance.CurrentLanguageType;
		}
	}

	void OnLanguageChangeConfirmed()
	{
		// The flag and language change only after confirmation. Cancelling leaves both as they
		// were.
		m_flagImage.sprite = m_languageDropdown.options[m_languageDropdown.value].image;
		
		YSPlayerManager.Instance.CurrentLanguageType = m_selectedLanguageType;
		// The language is saved before the scene change, so the reloaded title scene reads the new
		// language.
		YSPlayerManager.Instance.SaveLanguageType(YSPlayerManager.Instance.CurrentLanguageType);
		
		YSWorldMapSceneManager.Instance.ToTitleScene();
	}
	
	void OnLanguageChangeCanceled()
	{
		// move dropdown value to current language type.
		m_languageDropdown.value = (int)YSPlayerManager.Instance.CurrentLanguageType;
	}

	public void OnContactUsButtonClicked()
	{
		// Opens a mail to the configured contact address and title, with an empty body.
		YSMailManager.SendMail(YSGameManager.Instance.m_contactEmailAddress, YSGameManager.Instance.m_contactEmailTitle, string.Empty);
	}
	
	public void OnIntroButtonClicked() {
		// Logs an analytics event before leaving for the intro scene.
		YSGAManager.Instance.LogEvent("설정", "Intro", "터치", 0);
		YSWorldMapSceneManager.Instance.ToIntroScene();
	}
}
