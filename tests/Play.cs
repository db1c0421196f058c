using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the player, as the README starts it, in a fresh persistentDataPath (or a given one,
/// to play again on the same save).
/// </summary>
public sealed class Play : IDisposable
{
	public const string Fast = "m_skipLogoSceneForTest=true";
	public const string Local = "m_useLocalAssetForTest=true";

	/// <summary>The system language (LANG) of the next run.</summary>
	public static string Language = "en_US.UTF-8";

	readonly StringWriter m_output = new StringWriter();
	public readonly string DataPath;
	public readonly Shell Shell;

	public Play(params string[] settings) : this(Directory.CreateTempSubdirectory("game-test").FullName, settings) { }

	/// <summary>Plays again on the save and PlayerPrefs of an earlier run.</summary>
	public static Play Again(string dataPath, params string[] settings) { return new Play(dataPath, settings); }

	Play(string dataPath, string[] settings)
	{
		DataPath = dataPath;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("LANG", Language);
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			if (Directory.Exists(Path.Combine(dir.FullName, "Assets"))) { Directory.SetCurrentDirectory(dir.FullName); break; }
		}
		Engine.Reset();
		Engine.Out = m_output;
		Shell = new Shell(settings);
	}

	public string Output { get { return m_output.ToString(); } }

	/// <summary>Runs the commands and gives what they printed.</summary>
	public string Run(params string[] commands)
	{
		int start = m_output.GetStringBuilder().Length;
		foreach (string command in commands) Shell.Run(command);
		return m_output.ToString().Substring(start);
	}

	public string Look() { return Run("look"); }

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	public void Until(Func<bool> condition, float seconds = 30f)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Frame();
		Assert.True(condition(), "timed out; output:\n" + Output.Substring(Math.Max(0, Output.Length - 2000)));
	}

	public bool InScene(SceneCodes scene) { return Engine.CurrentScene == scene.ToString() && YSSceneManager.m_isDuringSceneChange == false; }

	public void UntilStart()
	{
		Until(() => YSTitleSceneManager.Instance != null && YSTitleSceneManager.Instance.m_startButton.gameObject.activeSelf && YSTitleSceneManager.Instance.m_startText.text != string.Empty);
	}

	/// <summary>From the start to the world map, the intro already played.</summary>
	public void ToWorldMap()
	{
		UntilStart();
		PlayerPrefs.SetString("intro_aleady_played", "Y");
		Run("click StartButton");
		Until(() => InScene(SceneCodes.WorldMapScene) && YSFadePanel.Instance != null && !YSFadePanel.Instance.gameObject.activeSelf);
	}

	/// <summary>From the world map to the first question of the first playable stage.</summary>
	public void ToBattle(string stageButton = "StageButton")
	{
		ToWorldMap();
		Run("click " + stageButton);
		UntilQuestion();
	}

	public void UntilQuestion()
	{
		Until(() => InScene(SceneCodes.BattleScene) && YSStageManager.Instance != null && !YSStageManager.Instance.IsQuetionInvalid());
	}

	public string Question { get { return YSStageManager.Instance.m_questionText.text; } }

	/// <summary>Clicks, for each letter, a lit block that shows it.</summary>
	public void Spell(string letters)
	{
		foreach (char letter in letters)
		{
			Match block = Regex.Matches(Look(), "^(WordBlock(#\\d+)?) \"" + letter + "\" \\[click\\]", RegexOptions.Multiline).FirstOrDefault();
			Assert.True(block != null, "no block " + letter);
			Run("click " + block.Groups[1].Value);
		}
	}

	/// <summary>A full spelling that is not the word: its letters backwards.</summary>
	public void SpellWrong()
	{
		Spell(new string(Question.Reverse().ToArray()));
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.Out = Console.Out;
	}
}
