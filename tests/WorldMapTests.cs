/*
 * Checks the world map and the panels opened from it: stage buttons and scrolling, the collection,
 * shop, ads, share, settings and service panels. Tests set player results through YSPlayerManager
 * before ToWorldMap, so the map is built from them. They then read the look output, which lists
 * each object by name, with its shown text and "[click]" when it takes clicks. Service calls print
 * lines such as "iap:", "ads:", "facebook:" or "ga:", and the tests match those lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Jobs 7, 8 and 15 to 22: the world map, its panels, saving and the services.</summary>
public class WorldMapTests
{
	/// <summary>
	/// The transform that scrolling moves, so its y is the scroll position.
	/// </summary>
	static Transform Map { get { return YSWorldMapManager.Instance.m_worldMapTransform; } }

	[Fact]
	public void ClearedStageShowsItsGradeTheNextIsPlayableAndTheMapIsScrolledToIt()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.Run("wait 0.1");
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.EN, 0, 0, new YSCampaignStageResult(2));
			play.ToWorldMap();
			string look = play.Look();
			// Grade 2 on stage 1-1 shows its grade sprite and makes stage 2 playable (state 1),
			// while the rare stage stays locked (state 0).
			Assert.Contains("StageButton \"state 2\" [click]\nStageNumberText \"1-1\"\nGradeSprite \"grade_2\"\nStageButton#2 \"state 1\" [click]\nStageNumberText#2 \"2\"\nRareStageButton \"state 0\"", look.Replace("\r", ""));
			Assert.Equal(0f, YSWorldMapManager.Instance.m_currentStageSign.transform.position.y, 3);
			// The current stage sign sits at y 0, which here puts the map at y 1.
			Assert.Equal(1f, Map.position.y, 3);
			// Exactly one stage button is inactive.
			Assert.Equal(1, Engine.Objects.Count(o => o.name.EndsWith("StageButton") && !o.activeSelf));
		}
	}

	[Fact]
	public void DraggingScrollsTheMapStopsAtItsLimitAndSpringsBack()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			// With no results the map starts at y 4, the position it later springs back to.
			Assert.Equal(4f, Map.position.y, 3);
			play.Run("drag 360 400 360 600");
			// A 200-pixel drag pulls the map past 4 but is damped, so it lands between 4.5 and 6.
			Assert.InRange(Map.position.y, 4.5f, 6f);
			play.Run("wait 3");
			// After release the map springs back to 4.
			Assert.Equal(4f, Map.position.y, 1);
			play.Run("drag 360 1200 360 0");
			// A 1200-pixel drag the other way stops at the hard limit of -10, and the map then
			// springs back to -8.
			Assert.Equal(-10f, Map.position.y, 3);
			play.Run("wait 3");
			Assert.Equal(-8f, Map.position.y, 1);
			// Escape on the world map returns to the title.
			Assert.Contains("scene: TitleScene", play.Run("key Escape", "wait 1"));
		}
	}

	[Fact]
	public void APlayableStageStartsItsBattleAndALockedOneDoesNot()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			// Stage 2 is locked because stage 1 has no result, so its button refuses the click.
			Assert.Contains("StageButton#2 takes no click now", play.Run("click StageButton#2"));
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.EN, 0, 0, new YSCampaignStageResult(1));
			// Setting a result does not redraw the map by itself. Calling OnStateToggle on the
			// stage-1 button refreshes it, and it then shows as playable.
			Engine.Objects.Where(o => o.name == "StageButton").Select(o => o.GetComponent<YSStageButton>()).First(b => b.ChapterIdx == 0 && b.StageIdx == 1).OnStateToggle();
			Assert.Contains("StageButton#2 \"state 1\" [click]", play.Look());
			play.Run("click StageButton");
			// Clicking stage 1 sets the current stage index before the battle loads.
			Assert.Equal(0, YSPlayerManager.Instance.CurrentStageIdx);
			play.Until(() => play.InScene(SceneCodes.BattleScene));
		}
	}

	[Fact]
	public void SkippedWorldMapGoesToTheBattleAtOnce()
	{
		using (Play play = new Play(Play.Fast, Play.Local, "m_skipWorldMapSceneForTest=true"))
		{
			play.UntilStart();
			YSPlayerManager.Instance.SetIntroPlayed();
			play.Run("click StartButton");
			// Half a second allows at most 15 frames. The world map is still entered, as its
			// logged scene line shows, and left at once.
			play.Until(() => play.InScene(SceneCodes.BattleScene), 0.5f);
			Assert.Contains("scene: WorldMapScene", play.Output);
			play.UntilQuestion();
			Assert.Contains("StageTitleText \"Stage 1 - 1\"", play.Look());
		}
	}

	[Fact]
	public void CollectionShowsCollectedWordsAndCharactersUnlockedAndTheRestLocked()
	{
		// Without Play.Local the images and voices come from the CDN bundles.
		using (Play play = new Play(Play.Fast))
		{
			play.Run("wait 0.1");
			YSPlayerManager.Instance.AddWordKey(LanguageTypes.EN, "cat");
			YSPlayerManager.Instance.AddCharacter(LanguageTypes.EN, CharacterCodes.Boy);
			YSPlayerManager.Instance.AddCharacter(LanguageTypes.EN, CharacterCodes.Grandma);
			play.ToWorldMap();
			string words = play.Run("click MyCollectionButton", "look").Replace("\r", "");
			Assert.Contains("ChapterTitleText \"Chapter 1\"", words);
			// An uncollected word shows a lock. A collected one shows its image and text, and
			// plays its voice when clicked.
			Assert.Contains("LeftWord [click]\nLockImage \"lock\"\nRightWord [click]\nWordImage \"cat\"\nWordText \"CAT\"\nLeftWord#2", words);
			Assert.Contains("sound: cat_en", play.Run("click RightWord"));
			string characters = play.Run("click CharacterTabButton", "look").Replace("\r", "");
			// Boy is collected, so the left slot shows its human skeleton and name, while the
			// right slot is locked.
			Assert.Contains("LeftCharacter [click]\nCharacterSkeleton \"boy_human human_hello\"\nNameText \"Tommy\"\nRightCharacter [click]\nLockImage \"lock\"", characters);
			Assert.Contains("sound: male_hello", play.Run("click LeftCharacter"));
			string next = play.Run("click NextChapterButton", "look");
			Assert.Contains("ChapterTitleText \"Chapter 2\"", next);
			Assert.Contains("PrevChapterButton [click]", next);
			// Chapter 2 has no next button, and none of its characters shows a name.
			Assert.DoesNotContain("NextChapterButton", next);
			Assert.DoesNotContain("NameText", next);
		}
	}

	[Fact]
	public void ShopListsTheProductsBuyingIsUnpaidAndAProcessedPurchaseAddsItsHints()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			string look = play.Run("click HintButton", "look").Replace("\r", "");
			Assert.Contains("IapItem [click]\nIconImage \"icon_hint_10\"\nAmountText \"x10\"\nIapItem#2 [click]\nIconImage#2 \"icon_hint_30\"\nAmountText#2 \"x30\"\nIapItem#3", look);
			// The store declines the purchase, so the hint count stays at 3.
			Assert.Contains("iap: purchase hint_30 declined", play.Run("click IapItem#2"));
			Assert.Equal(3, YSPlayerManager.Instance.RemainHintCount);

			Product product = YSIAPManager.Instance.GetProductList()[1];
			// Processing product index 1, the 30-hint pack, completes the purchase and takes the
			// count from 3 to 33. Analytics also receive an event, an item and a transaction.
			Assert.Equal(PurchaseProcessingResult.Complete, YSIAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(product)));
			Assert.Equal(33, YSPlayerManager.Instance.RemainHintCount);
			Assert.Contains("ga: event @IAP !hint_30", play.Output);
			Assert.Contains("ga: item com.example.wordgame.hint_30", play.Output);
			Assert.Contains("ga: transaction KRW3300 Android revenue 2310", play.Output);
			// The on-screen counter catches up within two and a half seconds.
			Assert.Contains("HintCountText \"33\"", play.Run("wait 2.5", "look"));
		}
	}

	[Fact]
	public void AnAdGivesItsHintsCountedUpAndTheShareGivesItsHintsOnce()
	{
		using (Play play = new Play(Play.Fast, Play.Local, "m_facebookShareImageUrl="))
		{
			play.ToWorldMap();
			Assert.Contains("ads: rewardedVideo shown", play.Run("click HintButton", "click AdButton"));
			// The rewarded video adds two hints at once, 3 to 5, while the counter shows them
			// counting up one per second.
			Assert.Equal(5, YSPlayerManager.Instance.RemainHintCount);
			Assert.Contains("HintCountText \"4\"", play.Run("wait 1.1", "look"));
			Assert.Contains("HintCountText \"5\"", play.Run("wait 1", "look"));

			string share = play.Run("click ShareButton");
			Assert.Contains("facebook: share https://example.com/googleplay/install", share);
			Assert.Contains("ga: event @Free !Share", share);
			// The first share adds five hints, 5 to 10. After that the button takes no click and
			// the count stays.
			Assert.Equal(10, YSPlayerManager.Instance.RemainHintCount);
			Assert.Contains("ShareButton takes no click now", play.Run("click ShareButton"));
			Assert.Equal(10, YSPlayerManager.Instance.RemainHintCount);
		}
	}

	[Fact]
	public void AdColonyGivesTheHintsWhenUnityAdsIsSkipped()
	{
		// With m_skipUnityAds set, the same ad button goes through AdColony and still gives two
		// hints.
		using (Play play = new Play(Play.Fast, Play.Local, "m_skipUnityAds=true"))
		{
			play.ToWorldMap();
			Assert.Contains("adcolony: zone-example shown", play.Run("click HintButton", "click AdButton"));
			Assert.Equal(5, YSPlayerManager.Instance.RemainHintCount);
		}
	}

	[Fact]
	public void SoundTogglesMuteAtOnceAndAreKeptBetweenRuns()
	{
		string dataPath;
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			dataPath = play.DataPath;
			play.ToWorldMap();
			Assert.Contains("BgmToggleButton \"on\" [click]", play.Run("click SettingButton", "look"));
			Assert.Contains("bgm muted", play.Run("click BgmToggleButton"));
			// Muting sets the level to 0. With FX muted too, clicking a stage prints no sound
			// line.
			Assert.Equal(0, YSSoundManager.Instance.BGMVolumeLevel);
			play.Run("click FxToggleButton", "key Escape");
			Assert.DoesNotContain("sound:", play.Run("click StageButton"));
		}
		using (Play play = Play.Again(dataPath, Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			// The second run reads both levels back, so no bgm starts and the toggle shows off.
			Assert.DoesNotContain("bgm:", play.Output);
			Assert.Equal(0, YSSoundManager.Instance.BGMVolumeLevel);
			Assert.Contains("BgmToggleButton \"off\" [click]", play.Run("click SettingButton", "look"));
			Assert.Equal(0, YSSoundManager.Instance.FXVolumeLevel);
		}
	}

	[Fact]
	public void LanguageChangeConfirmedReloadsTheTitleInItAndCancelledPutsTheDropdownBack()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			// Selecting another language only asks for confirmation, and Cancel puts the dropdown
			// back to EN.
			play.Run("click SettingButton", "select LanguageDropdown 2");
			Assert.Contains("ContentText \"Change the language? The game will restart from the title.\"", play.Look());
			play.Run("click CancelButton");
			Assert.Contains("LanguageDropdown \"EN\"", play.Look());
			Assert.Equal(LanguageTypes.EN, YSPlayerManager.Instance.CurrentLanguageType);

			// Confirming option 1 switches to KO, stores it in PlayerPrefs and reloads the title
			// in that language.
			play.Run("select LanguageDropdown 1", "click ConfirmButton");
			play.UntilStart();
			Assert.Contains("StartText \"시작\"", play.Look());
			Assert.Equal("KO", PlayerPrefs.GetString("LanguageType"));
		}
	}

	[Fact]
	public void ContactUsOpensAMailAndIntroReplaysTheIntro()
	{
		using (Play play = new Play(Play.Fast, Play.Local, "m_contactEmailTitle=Q & A?"))
		{
			play.ToWorldMap();
			// The subject is percent-encoded (space to %20, & to %26, ? to %3F), so "Q & A?"
			// cannot break the mail query.
			Assert.Contains("url: mailto:support@example.com?subject=Q%20%26%20A%3F&body=", play.Run("click SettingButton", "click ContactUsButton"));
			play.Run("click IntroButton");
			play.Until(() => play.InScene(SceneCodes.IntroScene));
		}
	}

	[Fact]
	public void BackClosesOnlyAnEscapableTopPopup()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			// B acts as Back here, and the collection panel is escapable, so it closes.
			play.Run("click MyCollectionButton", "key B");
			Assert.False(YSMyCollectionPanel.Instance.gameObject.activeSelf);
			play.Run("click SettingButton", "select LanguageDropdown 3", "key B");
			// The language confirm popup is not escapable, so B leaves it open.
			Assert.Contains("ConfirmButton [click]", play.Look());
		}
	}

	[Fact]
	public void TestSwitchesClearThePrefsAndForceTheLanguage()
	{
		string dataPath;
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			dataPath = play.DataPath;
			play.Run("wait 0.1");
			YSPlayerManager.Instance.SetIntroPlayed();
		}
		// m_deletePreviousPlayerDataForTest clears the intro mark left by the first run, and
		// m_setLanguageTypeForTest with m_testLanguageType forces JA over LANG.
		using (Play play = Play.Again(dataPath, Play.Fast, Play.Local, "m_deletePreviousPlayerDataForTest=true", "m_setLanguageTypeForTest=true", "m_testLanguageType=JA"))
		{
			play.UntilStart();
			Assert.False(YSPlayerManager.Instance.IsIntroAleadyPlayed());
			Assert.Contains("StartText \"スタート\"", play.Look());
		}
	}

	[Fact]
	public void FacebookPanelReachesTheManagerAndItsErrorHandler()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			string error = null;
			// The handler captures the error text that the refused log-in reports.
			YSFacebookManager.Instance.OnErrorHandler = result => error = result.Error;
			Assert.Contains("facebook: log in (public_profile,email,user_friends) failed", play.Run("click FbLoginButton"));
			Assert.Equal("no sign-in service here", error);
			Assert.Contains("facebook: log in to publish (publish_actions) failed", play.Run("click FbLoginForPublishButton"));
			Assert.Contains("facebook: GET /me/taggable_friends?fields=name,id failed", play.Run("click FbGetFriendButton"));
		}
	}

	[Fact]
	public void EveryPlayPanelButtonsReachTheManager()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			string output = play.Run("click StartRecordingButton", "click StopRecordingButton", "click ShowEveryPlayServiceButton", "click PlayLastRecordingButton", "click ShowSharingModalButton");
			// Every button must reach the manager without printing an error line or a refused
			// click.
			Assert.DoesNotContain("error", output);
			Assert.DoesNotContain("takes no click", output);
		}
	}
}
