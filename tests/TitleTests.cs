/*
 * Follows a run from the logo through the title and intro to the world map. Scene changes are
 * checked through the lines the engine prints ("scene:", "sound:", "ga:"), and the title's state
 * through its manager. Most runs use local assets. The CDN tests leave Play.Local out, and one
 * points the asset list at an unreachable address to show the title waiting. Checks that need a
 * restart, such as the intro being marked played, reuse the data path with Play.Again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 7: logo, initialize, title (local and CDN), start, quit, intro, world map.</summary>
public class TitleTests
{
	[Fact]
	public void LogoFadesInMovesItsPartsPlaysItsSoundAndGoesOnToTheTitle()
	{
		// Without Play.Fast the logo scene plays in full.
		using (Play play = new Play(Play.Local))
		{
			string early = play.Run("wait 2", "look");
			Assert.Contains("LogoPartBody \"logo_body\"", early);
			Assert.Contains("sound: logo", early);
			// By two seconds the lower text part has reached the origin, and the scene has not yet
			// moved on.
			Assert.Equal(Vector3.zero, YSLogoSceneManager.Instance.m_logoPartLowerText.transform.position);
			Assert.DoesNotContain("scene: InitializeScene", early);
			string later = play.Run("wait 4");
			// Between four and six seconds in, the initialize scene is entered, reports its
			// screen, and hands over to the title, in that order.
			Assert.Contains("scene: InitializeScene\nga: screen /InitializeScreen\nscene: TitleScene", later.Replace("\r", ""));
		}
	}

	[Fact]
	public void SkippedLogoGoesStraightOnAndEveryLanguageIsLoaded()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			Assert.Contains("scene: TitleScene", play.Run("wait 0.1"));
			foreach (LanguageTypes language in Enum.GetValues(typeof(LanguageTypes)))
			{
				// Every language must have a Title.Start text, which shows that each one was
				// loaded.
				Assert.NotEqual(string.Empty, YSLocalizationManager.GetText(language, "Title.Start"));
			}
			Assert.Equal("시작", YSLocalizationManager.GetText(LanguageTypes.KO, "Title.Start"));
		}
	}

	[Fact]
	public void TitleShowsTheSystemLanguageAndTheStartButtonOnceTheLocalDataIsLoaded()
	{
		// Play passes Language to the next run as LANG, and finally restores it so later tests run
		// in English.
		Play.Language = "fr_FR.UTF-8";
		try
		{
			using (Play play = new Play(Play.Fast, Play.Local))
			{
				// At one second the data is still loading and no start button is shown. By four
				// seconds the button is there.
				Assert.DoesNotContain("StartButton", play.Run("wait 1", "look"));
				string look = play.Run("wait 3", "look");
				Assert.Contains("StartButton [click]", look);
				Assert.Contains("StartText \"Jouer\"", look);
				Assert.Contains("bgm: title_bgm", play.Output);
				// Stage data is loaded for the system language too, with three stages in its first
				// chapter.
				Assert.Equal(3, YSCampaignStageDataManager.GetStageCount(LanguageTypes.FR, 0));
			}
		}
		finally { Play.Language = "en_US.UTF-8"; }
	}

	[Fact]
	public void TitleLoadsTheBundlesFromTheCdnShowingEachPercentage()
	{
		using (Play play = new Play(Play.Fast))
		{
			// The test waits for the first percentage, then checks the text has exactly the
			// "Loading data N%" form.
			play.Until(() => YSTitleSceneManager.Instance.m_loadingText.text.Contains("%"));
			Assert.Matches("^Loading data \\d+%$", YSTitleSceneManager.Instance.m_loadingText.text);
			play.UntilStart();
			YSWordInfo apple = YSWordDataManager.GetWordInfo("apple");
			// The image and voice come from the downloaded bundles, and the voice is looked up by
			// language and word.
			Assert.Equal(4, WordResourceManager.Instance.GetWordImage(apple).texture.width);
			Assert.Equal("apple_en", WordResourceManager.Instance.GetWordVoice(LanguageTypes.EN, apple).name);
		}
	}

	[Fact]
	public void TitleKeepsTryingWithNothingAtTheCdn()
	{
		// Port 9 on the local host gives nothing to download.
		using (Play play = new Play(Play.Fast, "m_assetInfoFileUrl=http://127.0.0.1:9/asset_info.txt"))
		{
			// After six seconds the title is still checking, and the start button has not
			// appeared.
			string look = play.Run("wait 6", "look");
			Assert.Contains("LoadingText \"Checking for updates\"", look);
			Assert.DoesNotContain("StartButton", look);
		}
	}

	[Fact]
	public void StartGoesToTheIntroTheFirstTimeAndToTheWorldMapAfter()
	{
		string dataPath;
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			dataPath = play.DataPath;
			play.UntilStart();
			play.Run("click StartButton");
			// The first start, with no intro mark in the save, goes to the intro.
			play.Until(() => play.InScene(SceneCodes.IntroScene));
			play.Run("wait 5");
			play.Run("click NextButton");
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
		}
		// The second run reads the same save and prefs, so the intro is skipped.
		using (Play play = Play.Again(dataPath, Play.Fast, Play.Local))
		{
			play.UntilStart();
			play.Run("click StartButton");
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
			Assert.DoesNotContain("scene: IntroScene", play.Output);
		}
	}

	[Fact]
	public void GuestGoesToTheWorldMapAndFacebookLogInIsRefused()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.UntilStart();
			// The log-in is refused and the output lists the permissions it asked for, but the
			// guest button still goes on.
			Assert.Contains("facebook: log in (public_profile,email,user_friends) failed", play.Run("click LogInFacebookButton"));
			play.Run("click LogInGuestButton");
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
		}
	}

	[Fact]
	public void SkippedTitleStartsAtOnce()
	{
		using (Play play = new Play(Play.Fast, Play.Local, "m_skipTitleSceneForTest=true"))
		{
			// Two seconds allows at most 60 frames. Skipping the title goes straight on, and a new
			// save lands on the intro.
			play.Until(() => play.InScene(SceneCodes.IntroScene), 2f);
		}
	}

	[Fact]
	public void EscapeOnTheTitleOpensTheQuitPanelWhereResumeClosesItAndQuitEnds()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.Run("wait 2");
			// The quit panel stays hidden until Escape is pressed.
			Assert.DoesNotContain("QuitButton", play.Look());
			string look = play.Run("key Escape", "look");
			Assert.Contains("QuitButton [click]", look);
			Assert.Contains("AskQuitText \"Do you want to quit the game?\"", look);
			play.Run("click ResumeButton");
			Assert.DoesNotContain("QuitButton", play.Look());
			play.Run("key Escape");
			// Quit ends the shell, which the next line checks through Finished.
			Assert.Contains("quit", play.Run("click QuitButton"));
			Assert.True(play.Shell.Finished);
		}
	}

	[Fact]
	public void IntroSlidesThePhotosAwayThenNextMarksItPlayedAndGoesToTheWorldMap()
	{
		using (Play play = new Play(Play.Fast, Play.Local, "m_showIntroForced=true"))
		{
			play.UntilStart();
			play.Run("click StartButton");
			play.Until(() => play.InScene(SceneCodes.IntroScene));
			// At 1.8 s the first photo has slid away. By 3.8 s the last has gone too, and the skip
			// button reads Start.
			string first = play.Run("wait 1.8", "look");
			Assert.DoesNotContain("Photo1", first);
			Assert.Contains("Photo2", first);
			Assert.Contains("SkipButtonTitleText \"Skip\"", first);
			string last = play.Run("wait 2", "look");
			Assert.DoesNotContain("Photo3", last);
			Assert.Contains("SkipButtonTitleText \"Start\"", last);
			play.Run("click NextButton");
			// The intro is marked played at the click, before the scene change finishes.
			Assert.True(YSPlayerManager.Instance.IsIntroAleadyPlayed());
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
		}
	}

	[Fact]
	public void SkippedIntroGoesToTheWorldMap()
	{
		using (Play play = new Play(Play.Fast, Play.Local, "m_skipIntroSceneForTest=true"))
		{
			play.UntilStart();
			play.Run("click StartButton");
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
		}
	}
}
