/*
 * Drives whole battles through the Play helper. Each test starts a run, with its save in a fresh
 * temporary folder unless Play.Again reuses one, and walks from the title to a stage. It then
 * clicks letter blocks by the names that look prints and checks both the printed scene and the
 * managers' singleton fields. ClearStage spells whatever question is showing until the result
 * panel opens, so a stage can be cleared without hard-coding its words. Runs share static
 * singletons and environment variables, so a test that sets UNITY_PLATFORM clears it again in
 * finally.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 14: spelling, wrong answers and losing, hints, pause, results, keyboard.</summary>
public class BattleTests
{
	[Fact]
	public void SpellingEveryWordCuresTheEnemyAndTheResultShowsThreeStarsAndIsSaved()
	{
		string dataPath;
		using (Play play = new Play(Play.Fast))
		{
			dataPath = play.DataPath;
			play.ToBattle();
			string look = play.Look();
			Assert.Contains("StageTitleText \"Stage 1 - 1\"", look);
			Assert.Contains("QuestionText \"APPLE\"\nAnswerText \"_____\"", look.Replace("\r", ""));
			Assert.Contains("QuestionSprite \"apple\"", look);
			Assert.Contains("Character \"boy_zombie zombie_idle\"", look);
			// Eight blocks serve the five letters of APPLE, so three blocks carry letters the
			// answer does not use.
			Assert.Equal(8, YSStageManager.Instance.m_currentWordBlockPack.m_wordBlockList.Length);

			play.Spell("APPLE");
			// The stage has two words, APPLE and CAT, so one spelled word fills the gauge to 1/2.
			Assert.Equal(0.5f, YSBattlePanel.Instance.m_vaccineGaugeBarImage.fillAmount);
			Assert.Contains("sound: apple_en", play.Output);
			play.UntilQuestion();
			Assert.Equal("CAT", play.Question);
			play.Spell("CAT");
			// Ten seconds means at most 300 frames, since Until runs 30 frames per second asked.
			play.Until(() => YSResultPanel.Instance.gameObject.activeSelf, 10f);
			Assert.Equal("boy_human", YSCharacterManager.Instance.m_currentCharacter.m_skeletonAnimation.skeleton.Skin);
			// Three ResultStar lines match the BestGrade of 3 that the second run reads back from
			// the save.
			Assert.Equal(3, play.Run("wait 2", "look").Split('\n').Count(l => l.StartsWith("ResultStar")));
		}
		// A second run on the same data path shows that the grade, both words and the cured
		// character reached the save file.
		using (Play play = Play.Again(dataPath, Play.Fast, Play.Local))
		{
			// The short wait lets the player manager load the save before it is read.
			play.Run("wait 0.1");
			Assert.Equal(3, YSPlayerManager.Instance.GetStageResult(LanguageTypes.EN, 0, 0).BestGrade);
			Assert.True(YSPlayerManager.Instance.HasWord(LanguageTypes.EN, "apple"));
			Assert.True(YSPlayerManager.Instance.HasWord(LanguageTypes.EN, "cat"));
			Assert.True(YSPlayerManager.Instance.HasCharacter(LanguageTypes.EN, CharacterCodes.Boy));
		}
	}

	[Fact]
	public void AWrongSpellingCostsALifeAndResetsTheBlocks()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToBattle();
			Assert.DoesNotContain("vibrate", play.Output);
			// SpellWrong clicks the question backwards, ELPPA, which is a full five-letter answer
			// that is not APPLE.
			play.SpellWrong();
			Assert.Contains("vibrate", play.Output);
			// Lives start at 3, so one wrong word leaves 2, and the look shows the same number of
			// LifeIcon lines.
			Assert.Equal(2, YSStageManager.Instance.Life.RemainLife);
			Assert.Equal(2, play.Look().Split('\n').Count(l => l.StartsWith("LifeIcon")));
			// A wrong answer relights every block and blanks the answer, so the next try starts
			// from scratch.
			Assert.True(YSStageManager.Instance.m_currentWordBlockPack.m_wordBlockList.All(b => b.IsOn()));
			Assert.Equal("_____", YSStageManager.Instance.m_answerText.text);
			Assert.False(YSFailedPanel.Instance.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ThreeWrongSpellingsOpenTheFailedPanelWhereReviveRestartAndExitWork()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToBattle();
			// Three wrong words take all three lives and open the failed panel.
			for (int i = 0; i < 3; i++) play.SpellWrong();
			Assert.Contains("sound: lose", play.Output);
			Assert.Contains("AdButton [click]", play.Look());
			Assert.Equal("zombie_die", YSCharacterManager.Instance.m_currentCharacter.m_skeletonAnimation.state.GetCurrent(0).Animation.Name);

			// AdButton revives on the same stage, with lives back to 3, the same question, and
			// blocks that take clicks again.
			play.Run("click AdButton");
			Assert.Equal(3, YSStageManager.Instance.Life.RemainLife);
			Assert.Equal("APPLE", play.Question);
			play.Spell("APP");
			Assert.Equal("APP__", YSStageManager.Instance.m_answerText.text);

			// E and L complete APPEL, a wrong answer that costs one life, and the two SpellWrong
			// calls take the other two, so the failed panel opens again.
			play.Spell("EL");
			for (int i = 0; i < 2; i++) play.SpellWrong();
			YSStageManager failedStage = YSStageManager.Instance;
			play.Run("click RestartButton");
			play.UntilQuestion();
			// Restart builds a new stage manager rather than resetting the old one, so a reference
			// held across it points at the finished stage.
			Assert.NotSame(failedStage, YSStageManager.Instance);
			Assert.Equal(3, YSStageManager.Instance.Life.RemainLife);

			for (int i = 0; i < 3; i++) play.SpellWrong();
			play.Run("click ExitButton");
			// Exit from the failed panel leaves the battle for the world map.
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
		}
	}

	[Fact]
	public void AHintPressesTheNextRightLetterAndWithNoneLeftOpensTheShop()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToBattle();
			play.Run("click HintButton");
			// Each hint presses the next letter of the answer, here A, spending one of the three
			// starting hints and darkening its block (7 of 8 left lit).
			Assert.Equal("A____", YSStageManager.Instance.m_answerText.text);
			Assert.Equal(2, YSPlayerManager.Instance.RemainHintCount);
			Assert.Equal(7, YSStageManager.Instance.m_currentWordBlockPack.m_wordBlockList.Count(b => b.IsOn()));
			play.Run("click HintButton", "click HintButton");
			Assert.Equal("APP__", YSStageManager.Instance.m_answerText.text);
			string look = play.Look();
			// With all three hints spent the count reads 0 and the hint button shows a plus icon.
			Assert.Contains("HintText \"0\"", look);
			Assert.Contains("HintPlusIconImage \"plus\"", look);
			// With no hints left the click opens the shop instead of pressing a letter, so the
			// answer stays APP__.
			play.Run("click HintButton");
			Assert.True(YSShopPanel.Instance.gameObject.activeSelf);
			Assert.Equal("APP__", YSStageManager.Instance.m_answerText.text);
		}
	}

	[Fact]
	public void TheTestSwitchKeepsTheHintCount()
	{
		// With m_doNotReduceHintForTest each hint still presses a letter (AP___ after two), but
		// the count stays at 3.
		using (Play play = new Play(Play.Fast, Play.Local, "m_doNotReduceHintForTest=true"))
		{
			play.ToBattle();
			play.Run("click HintButton", "click HintButton");
			Assert.Equal("AP___", YSStageManager.Instance.m_answerText.text);
			Assert.Equal(3, YSPlayerManager.Instance.RemainHintCount);
		}
	}

	[Fact]
	public void PauseHoldsTheStageAndTheBgmUntilResumeAndExitGoesToTheWorldMap()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.ToWorldMap();
			play.Run("click StageButton");
			// Waiting for the start panel's title text makes the pause land during the stage
			// intro, before the first question.
			play.Until(() => play.InScene(SceneCodes.BattleScene) && YSStageStartPanel.Instance.m_stageTitleText.text != string.Empty);
			Assert.Contains("bgm paused", play.Run("click PauseButton"));
			// Pause sets timeScale to 0 and stops the bgm source, so the five-second wait runs
			// frames without the enemy appearing.
			Assert.Equal(0f, Time.timeScale);
			Assert.False(YSSoundManager.Instance.m_bgmAudioSource.isPlaying);
			play.Run("wait 5");
			Assert.False(YSCharacterManager.Instance.m_currentCharacter.gameObject.activeSelf);
			Assert.Contains("bgm resumed", play.Run("click ResumeButton"));
			Assert.Equal(1f, Time.timeScale);
			// Resume restores timeScale to 1, and the stage goes on to its first question.
			play.UntilQuestion();

			// Escape opens the pause panel, and a second Escape closes it.
			play.Run("key Escape");
			Assert.True(YSPausePanel.Instance.gameObject.activeSelf);
			play.Run("key Escape");
			Assert.False(YSPausePanel.Instance.gameObject.activeSelf);
			play.Run("click PauseButton", "click ExitButton");
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
			// Leaving through Exit restores timeScale to 1 as well as changing scene.
			Assert.Equal(1f, Time.timeScale);
		}
	}

	/// <summary>
	/// Spells the question that is showing, then waits until either the result panel opens or a new
	/// valid question is ready, and repeats. It depends on every spelling being accepted, because a
	/// wrong one would never end the loop's wait with a result.
	/// </summary>
	static void ClearStage(Play play)
	{
		while (!YSResultPanel.Instance.gameObject.activeSelf)
		{
			play.Spell(play.Question);
			play.Until(() => YSResultPanel.Instance.gameObject.activeSelf || !YSStageManager.Instance.IsQuetionInvalid());
		}
	}

	[Fact]
	public void NextAfterAChaptersLastStageStartsTheNextChaptersFirst()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.Run("wait 0.1");
			// Grades on stages 1 and 2 of chapter 1 make its third stage playable, and on this map
			// that stage sits under RareStageButton.
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.EN, 0, 0, new YSCampaignStageResult(3));
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.EN, 0, 1, new YSCampaignStageResult(3));
			play.ToBattle("RareStageButton");
			Assert.Contains("StageTitleText \"Stage 1 - 3\"", play.Look());
			ClearStage(play);
			// Next after the last stage of chapter 1 goes to chapter 2, stage 1, which has its own
			// city background.
			play.Run("click NextButton");
			play.UntilQuestion();
			Assert.Contains("StageTitleText \"Stage 2 - 1\"", play.Look());
			Assert.Equal("city_00", YSStageManager.Instance.m_stageBackground.m_sprite.spriteName);
		}
	}

	[Fact]
	public void TheVeryLastStageHasNoNextAndRestartReplaysIt()
	{
		using (Play play = new Play(Play.Fast, Play.Local))
		{
			play.Run("wait 0.1");
			// Any grade on chapter 2's first stage unlocks its second stage. The test then sets
			// the current indices and calls ToBattleScene directly instead of clicking the map.
			YSPlayerManager.Instance.SetCampaignStageResult(LanguageTypes.EN, 1, 0, new YSCampaignStageResult(1));
			play.ToWorldMap();
			YSPlayerManager.Instance.CurrentChapterIdx = 1;
			YSPlayerManager.Instance.CurrentStageIdx = 1;
			YSWorldMapSceneManager.Instance.ToBattleScene();
			play.UntilQuestion();
			ClearStage(play);
			// No stage follows this one, so NextButton refuses the click.
			Assert.Contains("NextButton takes no click now", play.Run("click NextButton"));
			play.Run("click RestartButton");
			play.UntilQuestion();
			// Restart replays the same stage, Stage 2 - 2, rather than moving on.
			Assert.Contains("StageTitleText \"Stage 2 - 2\"", play.Look());
			ClearStage(play);
			play.Run("click ExitButton");
			play.Until(() => play.InScene(SceneCodes.WorldMapScene));
		}
	}

	[Fact]
	public void InTheWindowsEditorATypedRightLetterPressesItsBlockAndOthersDoNothing()
	{
		// The variable is set before the Play is built and cleared in finally, so no later test
		// inherits it.
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsEditor");
		try
		{
			using (Play play = new Play(Play.Fast, Play.Local))
			{
				play.ToBattle();
				// Picks the letter of the first block that is not A, which the answer does not
				// want first, so typing it must leave the answer blank.
				string wrong = YSStageManager.Instance.m_currentWordBlockPack.m_wordBlockList.Select(b => b.Letter).First(l => l != 'A').ToString();
				play.Run("key " + wrong);
				Assert.Equal("_____", YSStageManager.Instance.m_answerText.text);
				play.Run("key A", "key P");
				Assert.Equal("AP___", YSStageManager.Instance.m_answerText.text);
				// Typing A then P presses two blocks, leaving 6 of the 8 lit.
				Assert.Equal(6, YSStageManager.Instance.m_currentWordBlockPack.m_wordBlockList.Count(b => b.IsOn()));
			}
		}
		finally { Environment.SetEnvironmentVariable("UNITY_PLATFORM", null); }
	}
}
