/*
 * Checks the rules the managers rely on, mostly by calling static managers directly with small
 * inline data. JSON decoding and the localization, word, stage and character loaders are fed
 * TextAssets built from strings. Player data is checked both as a plain YSPlayerData object and
 * through the running YSPlayerManager, whose save carries over into later runs on the same data
 * path. Tests that need the scene graph wrap themselves in a Play, so the engine is reset before
 * and after.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: JSON, keys, data loading, popups, saving, scene fades.</summary>
public class RuleTests
{
	[Fact]
	public void JsonDecodesNestedObjectsArraysStringsNumbersAndLiterals()
	{
		Hashtable hash = (Hashtable)YSMiniJSON.JsonDecode("{ \"a\": { \"b\": [1, -2.5, 3e2, {\"c\": \"d\"}, []] }, \"t\": true, \"f\": false, \"n\": null, \"e\": {} }");
		ArrayList list = (ArrayList)((Hashtable)hash["a"])["b"];
		// Every JSON number decodes as a double, so 1 becomes 1.0 and 3e2 becomes 300.0.
		Assert.Equal(new object[] { 1.0, -2.5, 300.0 }, list.GetRange(0, 3).ToArray());
		Assert.Equal("d", ((Hashtable)list[3])["c"]);
		Assert.Empty((ArrayList)list[4]);
		Assert.Equal(true, hash["t"]);
		Assert.Equal(false, hash["f"]);
		// A null value still adds its key, so ContainsKey can tell it apart from a missing key.
		Assert.True(hash.ContainsKey("n") && hash["n"] == null);
		Assert.Empty((Hashtable)hash["e"]);
		Assert.Equal("\"\\/\b\f\n\r\t\u00e9\uD55C", YSMiniJSON.JsonDecode("\"\\\"\\\\\\/\\b\\f\\n\\r\\t\\u00e9\\uD55C\""));
	}

	/// <summary>
	/// Each case breaks a different part of the grammar: empty input, a missing colon, trailing
	/// commas in an array and in an object, an unclosed string, a cut-off literal, data after the
	/// value, and an unknown escape.
	/// </summary>
	[Theory]
	[InlineData("")]
	[InlineData("{\"a\" 1}")]
	[InlineData("[1,]")]
	[InlineData("\"open")]
	[InlineData("tru")]
	[InlineData("[1] 2")]
	[InlineData("\"\\x\"")]
	[InlineData("{\"a\":1,}")]
	public void MalformedJsonGivesNull(string json)
	{
		// Every one of them must give null rather than a partial value or an exception.
		Assert.Null(YSMiniJSON.JsonDecode(json));
	}

	[Fact]
	public void MarketKeyIsFoundAgainByAnEqualNewKey()
	{
		Dictionary<YSMarketKey, string> urls = new Dictionary<YSMarketKey, string> { { new YSMarketKey(MarketTypes.AppStore, SalesCountryTypes.Global), "ios" } };
		// A new key with the same market and country finds the entry, so keys compare by value and
		// not by reference.
		Assert.Equal("ios", urls[new YSMarketKey(MarketTypes.AppStore, SalesCountryTypes.Global)]);
		Assert.False(urls.ContainsKey(new YSMarketKey(MarketTypes.GooglePlay, SalesCountryTypes.Global)));
	}

	[Fact]
	public void ShippedDataLoadsThroughEachManager()
	{
		using (new Play(Play.Fast, Play.Local))
		{
			// These paths are relative, and they resolve because Play makes the folder holding
			// Assets the current directory.
			YSMarketDataManager.LoadData("Assets/ServerResources/Data/market_data.txt");
			YSCharacterDataManager.LoadData("Assets/ServerResources/Data/character_data.txt");
			YSWordDataManager.LoadData("Assets/ServerResources/Data/word_data.csv");
			YSCampaignStageDataManager.LoadData(LanguageTypes.TR, "Assets/ServerResources/Data/campaign_stage_data_tr.txt");
			Assert.Equal("https://example.com/appstore/rate", YSMarketDataManager.GetRatingUrl(MarketTypes.AppStore, SalesCountryTypes.Global));
			Assert.Equal("Dr. Kim", YSCharacterDataManager.GetCharacterName(CharacterCodes.Doctor));
			Assert.Equal("ELMA", YSWordDataManager.GetWordInfo("apple").m_tr);
			Assert.Equal(2, YSCampaignStageDataManager.GetChapterCount(LanguageTypes.TR));
			Assert.Equal(new[] { 3, 2 }, new[] { YSCampaignStageDataManager.GetStageCount(LanguageTypes.TR, 0), YSCampaignStageDataManager.GetStageCount(LanguageTypes.TR, 1) });
			// In the TR stage data the first chapter has three stages, and the third is flagged as
			// having a rare character.
			Assert.True(YSCampaignStageDataManager.GetChapterInfo(LanguageTypes.TR, 0).GetStageInfo(2).IsRareCharacterInSTage());
		}
	}

	[Fact]
	public void DataRulesLowerCaseKeysKeepTheFirstEntryReverseArabicAndFilterStageWords()
	{
		using (new Play(Play.Fast, Play.Local))
		{
			// Twelve semicolons pad each row. Replacing the first eight with ";;;;;;;ABC;" puts
			// ABC in the eleventh field, the column read as m_ar.
			string columns = ";;;;;;;;;;;;";
			YSWordDataManager.LoadData(new TextAsset(
				"Sun; SUN.PNG ; Sun_Voice ;SUN" + columns.Replace(";;;;;;;;", ";;;;;;;ABC;") + "\n" +
				"sun;other;other;MOON" + columns + "\n" +
				"long;long;long;ABCDEFGHIJKLM" + columns));
			YSWordInfo sun = YSWordDataManager.GetWordInfo("sun");
			// The key, image and sound names come back trimmed and lower-cased, the EN text stays
			// as written, and the m_ar text is reversed from ABC to CBA.
			Assert.Equal(new[] { "sun.png", "sun_voice", "SUN", "CBA" }, new[] { sun.m_imageName, sun.m_soundName, sun.m_en, sun.m_ar });
			// Only the lower-cased key is stored, so a lookup by "Sun" fails, and the second "sun"
			// row with MOON does not replace the first.
			Assert.False(YSWordDataManager.HasKey("Sun"));

			YSCampaignStageDataManager.LoadData(LanguageTypes.EN, new TextAsset("{\"Chapters\":[{\"Stages\":[{\"Enemies\":[" +
				"{\"CharacterCode\":\"Boy\",\"IsRare\":\"y\",\"Words\":[{\"ID\":\"SUN\"},{\"ID\":\"nothing\"},{\"ID\":\"long\"}]}," +
				"{\"CharacterCode\":\"Girl\",\"IsRare\":\"N\",\"Words\":[]},{\"CharacterCode\":\"Chef\",\"Words\":[]}]}]}]}"));
			YSStageInfo stage = YSCampaignStageDataManager.GetChapterInfo(LanguageTypes.EN, 0).GetStageInfo(0);
			// Word IDs are matched after lower-casing, so SUN finds "sun". The unknown ID and the
			// thirteen-letter word are both left out of the stage.
			Assert.Equal(new[] { "sun" }, stage.GetAllWordInfoList().ConvertAll(w => w.m_key));
			// IsRare is true for "y", and false for "N" or when missing.
			Assert.Equal(new[] { true, false, false }, stage.GetAllEnemyInfoList().ConvertAll(e => e.IsRare));

			YSCharacterDataManager.LoadData(new TextAsset("{\"Names\":[{\"Code\":\"Girl\",\"Sex\":\"F\",\"Name\":\"Amy\"},{\"Code\":\"Boy\",\"Sex\":\"f\",\"Name\":\"Ben\"},{\"Code\":\"Girl\",\"Sex\":\"M\",\"Name\":\"Eve\"}]}"));
			// For the duplicated Girl code the first entry wins. Sex is matched on "F" only, so
			// "f" gives Male.
			Assert.Equal(SexTypes.Female, YSCharacterDataManager.GetCharacterInfo(CharacterCodes.Girl).m_sex);
			Assert.Equal("Amy", YSCharacterDataManager.GetCharacterName(CharacterCodes.Girl));
			Assert.Equal(SexTypes.Male, YSCharacterDataManager.GetCharacterInfo(CharacterCodes.Boy).m_sex);
		}
	}

	[Fact]
	public void LocalizationFlattensNestedKeysAndGivesEmptyForAnUnknownOne()
	{
		YSLocalizationManager.LoadData(LanguageTypes.IT, new TextAsset("{\"Texts\":{\"A\":{\"B\":{\"C\":\"abc\"},\"D\":\"ad\"},\"E\":\"e\"}}"));
		// Nested objects are flattened into dotted keys such as A.B.C and A.D.
		Assert.Equal("abc", YSLocalizationManager.GetText(LanguageTypes.IT, "A.B.C"));
		Assert.Equal("ad", YSLocalizationManager.GetText(LanguageTypes.IT, "A.D"));
		Assert.Equal("e", YSLocalizationManager.GetText(LanguageTypes.IT, "E"));
		// A.B names an object rather than a text, so it has no entry and gives an empty string.
		Assert.Equal(string.Empty, YSLocalizationManager.GetText(LanguageTypes.IT, "A.B"));
	}

	[Fact]
	public void LastPlayableStageAndChapterFollowTheGradedResults()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			// UntilStart lets the stage data load, because the plain YSPlayerData needs stage
			// counts to work out what is playable.
			play.UntilStart();
			YSPlayerData data = new YSPlayerData();
			// With no results, the first stage of the first chapter is the last playable one.
			Assert.Equal(0, data.GetLastPlayableStageIdx(LanguageTypes.EN, 0));
			Assert.Equal(0, data.GetLastPlayableChapterIdx(LanguageTypes.EN));
			data.SetCampaignStageResult(LanguageTypes.EN, 0, 1, new YSCampaignStageResult(1));
			// Any graded result at stage 1 makes the stage after it, index 2, playable.
			Assert.Equal(2, data.GetLastPlayableStageIdx(LanguageTypes.EN, 0));
			Assert.Equal(0, data.GetLastPlayableChapterIdx(LanguageTypes.EN));
			data.SetCampaignStageResult(LanguageTypes.EN, 0, 2, new YSCampaignStageResult(0));
			// A grade of 0 on chapter 0's last stage does not count as clearing it, so the chapter
			// stays 0. Grade 2 then replaces it and unlocks chapter 1.
			Assert.Equal(0, data.GetLastPlayableChapterIdx(LanguageTypes.EN));
			data.SetCampaignStageResult(LanguageTypes.EN, 0, 2, new YSCampaignStageResult(2));
			Assert.Equal(1, data.GetLastPlayableChapterIdx(LanguageTypes.EN));
			// Results are kept per language, so KO is unaffected by EN. Overwriting a stage adds
			// no count, which leaves EN with two results and KO with one.
			Assert.Equal(0, data.GetLastPlayableChapterIdx(LanguageTypes.KO));
			data.SetCampaignStageResult(LanguageTypes.KO, 0, 0, new YSCampaignStageResult(1));
			Assert.Equal(new[] { 2, 1 }, new[] { data.GetStageResultCount(LanguageTypes.EN), data.GetStageResultCount(LanguageTypes.KO) });
		}
	}

	[Fact]
	public void WithChapterOnesLastStageClearedTheWorldMapStartsOnChapterTwo()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.Run("wait 0.1");
			// Stage index 2 is the last of chapter 0's three stages, so clearing it unlocks
			// chapter 1. The map then opens there, with its first stage button playable and
			// numbered 1.
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.EN, 0, 2, new YSCampaignStageResult(3));
			play.ToWorldMap();
			Assert.Equal(0f, YSWorldMapManager.Instance.m_currentStageSign.transform.position.y, 3);
			Assert.Contains("StageButton#2 \"state 1\" [click]\nStageNumberText#2 \"1\"", play.Look().Replace("\r", ""));
		}
	}

	[Fact]
	public void PopupsKeepTheStackPairedTurnTheTk2dManagerOffAndBackClosesOnlyAnEscapableTop()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			tk2dUIManager tk2d = Object.FindObjectOfType<tk2dUIManager>();
			// Opening a panel that is already open pushes nothing, so the stack holds one entry.
			YSMyCollectionPanel.Instance.Open();
			YSMyCollectionPanel.Instance.Open();
			Assert.Equal(1, YSPopUpPanelManager.Instance.PanelStackCount);
			// The tk2d UI manager stays disabled while any popup is on the stack, and is enabled
			// again only when the stack empties.
			Assert.False(tk2d.enabled);
			YSShopPanel.Instance.Open();
			// Opening and then closing the shop pushes and pops as a pair, leaving the collection
			// panel on top.
			YSShopPanel.Instance.Close();
			Assert.Equal(1, YSPopUpPanelManager.Instance.PanelStackCount);
			Assert.False(tk2d.enabled);
			Assert.True(YSPopUpPanelManager.Instance.Back());
			Assert.Equal(0, YSPopUpPanelManager.Instance.PanelStackCount);
			Assert.True(tk2d.enabled);
			YSSettingPanel.Instance.m_isEscapable = false;
			YSSettingPanel.Instance.Open();
			// A panel with m_isEscapable false refuses Back, which returns false and leaves the
			// panel open.
			Assert.False(YSPopUpPanelManager.Instance.Back());
			Assert.True(YSSettingPanel.Instance.gameObject.activeSelf);
		}
	}

	[Fact]
	public void PlayerDataIsSavedToItsFileAndLoadedAgain()
	{
		string dataPath;
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			dataPath = play.DataPath;
			play.Run("wait 0.1");
			YSPlayerManager.Instance.RemainHintCount = 17;
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.DE, 1, 0, new YSCampaignStageResult(2));
			YSPlayerManager.Instance.AddWordKey(LanguageTypes.DE, "egg");
			YSPlayerManager.Instance.AddCharacter(LanguageTypes.DE, CharacterCodes.Chef);
			// SaveData writes the player file under this run's data path, which the next run
			// reopens.
			YSPlayerManager.Instance.SaveData();
		}
		using (Play play = Play.Again(dataPath, Play.Fast, Play.Local))
		{
			play.Run("wait 0.1");
			Assert.Equal(17, YSPlayerManager.Instance.RemainHintCount);
			Assert.Equal(2, YSPlayerManager.Instance.GetStageResult(LanguageTypes.DE, 1, 0).BestGrade);
			Assert.True(YSPlayerManager.Instance.HasWord(LanguageTypes.DE, "egg"));
			Assert.True(YSPlayerManager.Instance.HasCharacter(LanguageTypes.DE, CharacterCodes.Chef));
			// Words are stored per language, so the DE egg does not count for EN.
			Assert.False(YSPlayerManager.Instance.HasWord(LanguageTypes.EN, "egg"));
			// Overwriting the save with text that is not a save forces the third run to start from
			// defaults.
			File.WriteAllText(Path.Combine(dataPath, YSPlayerManager.Instance.m_saveDataFileName), "not a save");
		}
		using (Play play = Play.Again(dataPath, Play.Fast, Play.Local))
		{
			play.Run("wait 0.1");
			// With the save unreadable, the hint count starts over at m_baseHintCount.
			Assert.Equal(YSGameManager.Instance.m_baseHintCount, YSPlayerManager.Instance.RemainHintCount);
		}
	}

	[Fact]
	public void ASceneChangeFadesOutOverTheFadeOutTime()
	{
		// The fade-out is set to one second and the fade-in to 0.2.
		using (Play play = new Play(Play.Fast, Play.Local, "m_sceneFadeInTime=0.2", "m_sceneFadeOutTime=1"))
		{
			play.UntilStart();
			play.Run("click LogInGuestButton", "wait 0.8");
			// At 0.8 s the fade-out is not over and the title is still loaded, but by 1.1 s the
			// scene has changed.
			Assert.Equal("TitleScene", Engine.CurrentScene);
			play.Run("wait 0.3");
			Assert.Equal("WorldMapScene", Engine.CurrentScene);
		}
	}
}
