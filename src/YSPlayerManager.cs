/*
 * Holds the player's progress and settings and persists them. Awake picks the language and loads
 * the binary save file into m_playerData. When no save could be read, it creates fresh data and
 * writes it. Small flags and the language live in PlayerPrefs, while progress, words, characters
 * and hint count live in the save file. That file changes on disk only when SaveData is called,
 * and most other methods forward to m_playerData, so they need Awake to have run.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class YSPlayerManager : MonoBehaviour {

	public static YSPlayerManager Instance;

	public string m_saveDataFileName;
	protected int m_currentChapterIdx;
	protected int m_currentStageIdx;
	private YSPlayerData m_playerData;
	protected int m_bgmVolumeLevel;
	protected int m_fxVolumeLevel;
	protected LanguageTypes m_currentLanguageType;

	public LanguageTypes CurrentLanguageType
	{
		// When the test flag on YSGameManager is set, the test language overrides the stored one
		// for every caller, including the playable chapter and stage lookups below.
		get { 

			if (YSGameManager.Instance.m_setLanguageTypeForTest)
			{
				return YSGameManager.Instance.m_testLanguageType;
			}
			else
			{
				return m_currentLanguageType; 
			}
		}

		// Sets only the in-memory value; SaveLanguageType is what persists it.
		set
		{
			m_currentLanguageType = value;
		}

	}

	public int CurrentChapterIdx
	{
		get { return m_currentChapterIdx; }
		set { m_currentChapterIdx = value; }
	}

	public int CurrentStageIdx
	{
		get { return m_currentStageIdx; }
		set { m_currentStageIdx = value; }
	}

	public int RemainHintCount
	{
		get { return m_playerData.m_hintCount; }
		set { m_playerData.m_hintCount = value; }
	}

	void Awake()
	{
		Instance = this;

		// The language is read before the test reset below, so a language saved earlier still
		// applies for this run even when PlayerPrefs is cleared. Reading YSGameManager.Instance
		// here needs that manager's Awake to have run first.
		m_currentLanguageType = LoadLanguageType();

		if (YSGameManager.Instance.m_deletePreviousPlayerDataForTest)
        {
			PlayerPrefs.DeleteAll();
			File.Delete(Application.persistentDataPath + "/" + m_saveDataFileName);
        }

		// A missing or unreadable file leaves m_playerData null, so the next step replaces it with
		// new data and overwrites the file.
		LoadData();
        if (m_playerData == null)
		{
			// init
			m_playerData = new YSPlayerData();
			SaveData();
		}

	}

	public LanguageTypes LoadLanguageType()
    {

		LanguageTypes returnType = LanguageTypes.EN;

		if (PlayerPrefs.HasKey("LanguageType"))
        {
			// Enum.Parse throws if the stored string is not a LanguageTypes name; SaveLanguageType
			// writes the enum's own names.
			returnType = (LanguageTypes)System.Enum.Parse(typeof(LanguageTypes), PlayerPrefs.GetString("LanguageType"));
		}
		else
        {
			// With nothing saved, the device language decides: a Korean system gives KO, and any
			// language not listed falls back to EN.
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					returnType = LanguageTypes.KO;
					break;

				case SystemLanguage.Japanese:
					returnType = LanguageTypes.JA;
					break;

				case SystemLanguage.Chinese:
					returnType = LanguageTypes.ZH;
					break;

				case SystemLanguage.French:
					returnType = LanguageTypes.FR;
					break;

				case SystemLanguage.German:
					returnType = LanguageTypes.DE;
					break;

				case SystemLanguage.Russian:
					returnType = LanguageTypes.RU;
					break;

				case SystemLanguage.Arabic:
					returnType = LanguageTypes.AR;
					break;

				case SystemLanguage.Italian:
					returnType = LanguageTypes.IT;
					break;

				case SystemLanguage.Spanish:
					returnType = LanguageTypes.ES;
					break;

				case SystemLanguage.Portuguese:
					returnType = LanguageTypes.PT;
					break;

				case SystemLanguage.Indonesian:
					returnType = LanguageTypes.IN;
					break;

				case SystemLanguage.Turkish:
					returnType = LanguageTypes.TR;
					break;

				case SystemLanguage.English:
				default:
					returnType = LanguageTypes.EN;
					break;
			}
		}

		return returnType;
    }

	public void SaveLanguageType(LanguageTypes languageType)
    {
		PlayerPrefs.SetString("LanguageType", languageType.ToString());
	}

	// Use this for initialization
	void Start () 
	{
		
	}

	public bool IsFacebookAleadyShared()
	{
		// Only the key's presence matters; the stored "Y" is never read.
		return PlayerPrefs.HasKey("facebook_aleady_shared");
	}

	public void SetFacebookShared()
	{
		PlayerPrefs.SetString("facebook_aleady_shared", "Y");
	}

	public bool IsIntroAleadyPlayed()
	{
		return PlayerPrefs.HasKey("intro_aleady_played");
	}

	public void SetIntroPlayed()
	{
		PlayerPrefs.SetString("intro_aleady_played", "Y");
	}

	public void SetCampaignStageResult(LanguageTypes langType,  int chapterIdx, int stageIdx, YSCampaignStageResult stageResult)
	{
		m_playerData.SetCampaignStageResult(langType, chapterIdx, stageIdx, stageResult);
	}

	public YSCampaignStageResult GetStageResult(LanguageTypes langType, int chapterIdx, int stageIdx)
	{
		return m_playerData.GetStageResult(langType, chapterIdx, stageIdx);
	}

	public int GetLastPlayableChapterIdx()
	{
		return m_playerData.GetLastPlayableChapterIdx(CurrentLanguageType);
	}

	public int LastPlayableStageIdx(int chapterIdx)
	{
		return m_playerData.GetLastPlayableStageIdx(CurrentLanguageType, chapterIdx);
	}

	public void AddWordKey(LanguageTypes langType, string wordKey)
	{
		m_playerData.AddWordKey(langType, wordKey); 
	}

	public bool HasWord(LanguageTypes langType, string wordKey)
	{
		return m_playerData.HasWordKey(langType, wordKey);
	}

	public int WordCount(LanguageTypes langType)
	{
		return m_playerData.WordCount(langType);
	}

	public void AddCharacter(LanguageTypes langType, CharacterCodes characterCode)
	{
		m_playerData.AddCharacter(langType, characterCode);
	}

	public bool HasCharacter(LanguageTypes langType, CharacterCodes characterCode)
	{
		return m_playerData.HasCharacter(langType, characterCode);
	}


	public void SaveData()
	{
		if (m_playerData != null)
		{
			BinaryFormatter bf = new BinaryFormatter();
			// File.Create replaces any existing save, so each call writes the full current data.
			FileStream dataFile = File.Create(Application.persistentDataPath + "/" + m_saveDataFileName);
			bf.Serialize(dataFile, m_playerData);
			dataFile.Close();
		}
	}

	public void LoadData()
	{
		if (File.Exists(Application.persistentDataPath + "/" + m_saveDataFileName))
		{
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream dataFile = File.Open(Application.persistentDataPath + "/" + m_saveDataFileName, FileMode.Open))
			{
				// If deserializing fails, m_playerData keeps its previous value.
				try { m_playerData = (YSPlayerData)bf.Deserialize(dataFile); }
				catch (System.Exception) { } // an unreadable save loads nothing
			}
		}
	}

	public void UseHint()
	{
	}
}
