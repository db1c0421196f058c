/*
 * Plays background music and effects on two AudioSources, with volume levels where MaxVolumeLevel
 * means full volume, kept in PlayerPrefs. Awake loads the levels without applying them. The level
 * setters apply at once, and both play methods reapply before playing, so a loaded level takes
 * effect at the first play. Levels are written to PlayerPrefs only by SaveVolumeLevels.
 */
using UnityEngine;

public class YSSoundManager : MonoBehaviour {

    public const int MaxVolumeLevel = 5;

	public static YSSoundManager Instance;

	public AudioSource m_bgmAudioSource;
    public AudioSource m_fxAudioSource;

    private int m_bgmVolumeLevel = YSSoundManager.MaxVolumeLevel;
    private int m_fxVolumeLevel = YSSoundManager.MaxVolumeLevel;

	public int BGMVolumeLevel
	{
		get { return m_bgmVolumeLevel; }
		set 
		{ 
			m_bgmVolumeLevel = value;
			ApplyBGMVolume();
		}
	}

	public int FXVolumeLevel
	{
        get { return m_fxVolumeLevel; }
        set 
		{ 
			m_fxVolumeLevel = value;
			ApplyFXVolume();
		}
	}

	void Awake()
	{
		Instance = this;

		LoadVolumeLevels();
	}

	public void PauseBGM()
	{
		if (m_bgmAudioSource != null)
		{
			m_bgmAudioSource.Pause();
		}
	}

	public void ResumeBGM()
	{
		if (m_bgmAudioSource != null)
		{
			m_bgmAudioSource.UnPause();
		}
	}

	public void PlayFx(AudioClip audioClip)
	{
		ApplyFXVolume();
		// A null clip plays nothing, though the volume has still been applied.
		if (audioClip != null)
		{
			m_fxAudioSource.PlayOneShot (audioClip);
		}
		else
		{
		}
	}

	public void PlayBGM (AudioClip audioClip)
	{
		ApplyBGMVolume();
		if (m_bgmAudioSource != null)
		{
			m_bgmAudioSource.clip = audioClip;
			m_bgmAudioSource.Play ();
		}
	}

	private void ApplyBGMVolume()
	{
        // Each level is a fifth of full volume; for example, level 5 gives 1.0 and level 3 gives
        // 0.6.
        m_bgmAudioSource.volume = m_bgmVolumeLevel * 0.2f;
    }

    private void ApplyFXVolume()
	{
        m_fxAudioSource.volume = m_fxVolumeLevel * 0.2f;
    }

    public void SaveVolumeLevels()
    {
        PlayerPrefs.SetInt("bgm_volume_level", m_bgmVolumeLevel);
        PlayerPrefs.SetInt("fx_volume_level", m_fxVolumeLevel);
    }

    public void LoadVolumeLevels()
    {
		// A missing key falls back to the maximum level, matching the field defaults.
		m_bgmVolumeLevel = PlayerPrefs.HasKey("bgm_volume_level") ? PlayerPrefs.GetInt("bgm_volume_level") : YSSoundManager.MaxVolumeLevel;
		m_fxVolumeLevel = PlayerPrefs.HasKey("fx_volume_level") ? PlayerPrefs.GetInt("fx_volume_level") : YSSoundManager.MaxVolumeLevel;
	}
}
