// Tests: scene 0 (start), jobs 1-7, through the host's scene builder and the scripts.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartSceneTests : GameTest
{
	/// <summary>
	/// Looks up localized text through the LanguageManager that scene 0 brings.
	/// </summary>
	static string T(string key) => LanguageManager.Instance.GetText(key);

	[Fact]
	public void Job01_StartScreenShowsTheSavedStatsAndScore()
	{
		// The stats are saved before Load, so the Start methods of the first frame read them.
		PlayerPrefs.SetInt("LEVEL", 1);
		PlayerPrefs.SetInt("EXP", 30);
		PlayerPrefs.SetInt("TOTAL_FISH", 4);
		PlayerPrefs.SetFloat("TOTAL_FISH_WEIGHT", 12.345f);
		PlayerPrefs.SetInt("TOTAL_RECORDS", 1);
		Load(0);
		Assert.Equal(T("LEVEL") + " 1", Text("StartLevelTxt"));
		Assert.Equal(T("EXPERIENCE") + " 30 / 100", Text("StartExpTxt"));
		Assert.Equal(T("TOTAL_FISH") + " 4", Text("StartFishTxt"));
		// The weight is shown with two decimals under the invariant culture that GameTest sets, so
		// 12.345 is shown as 12.35.
		Assert.Equal(T("TOTAL_FISH_WEIGHT") + " 12.35kg", Text("StartFishWeightTxt"));
		// 12.345 kg + 4 fish rounds to 16, plus 100 a level and 300 a record.
		Assert.Equal(T("TOTAL_SCORE") + " 416", Text("StartPointsTxt"));
	}

	[Fact]
	public void Job02_PlayStoresTheAnglerLogsAndOpensTheMenuWithHim()
	{
		Load(0);
		// The play button stores HUMAN, writes a log line and loads scene 1. A further frame is
		// needed before the menu shows only the chosen angler.
		Click("PlayMariettaBtn");
		Player.Frame();
		Assert.Equal(1, Player.LoadedLevel);
		Assert.Equal("MARIETTA", PlayerPrefs.GetString("HUMAN"));
		Assert.Contains(Logs, l => l.Contains("Player play by MARIETTA"));
		Player.Frame();
		Assert.True(Obj("Marietta").activeSelf);
		Assert.False(Obj("Alex").activeSelf);
	}

	[Fact]
	public void Job03_RestoreWipesProgressAndShowsTheDefaults()
	{
		PlayerPrefs.SetInt("LEVEL", 3);
		PlayerPrefs.SetInt("SILVER_COINS", 70);
		PlayerPrefs.SetString("RODS", "0*-1;2*-1");
		Load(0);
		// Restore deletes the saved keys, and the start screen at once shows the defaults, such as
		// level 0.
		Click("RestoreBtn");
		Assert.False(PlayerPrefs.HasKey("SILVER_COINS"));
		Assert.False(PlayerPrefs.HasKey("RODS"));
		Assert.Equal(T("LEVEL") + " 0", Text("StartLevelTxt"));
	}

	[Fact]
	public void Job04_LanguageCyclesThroughFiveRefreshesLabelsAndIsRemembered()
	{
		Load(0);
		// Each click moves to the next language ID, saves it as LANGUAGE_ID and relabels the
		// visible texts.
		Assert.Equal(0, LanguageManager.Instance.currentLanguageID);
		Assert.Equal(5, LanguageManager.Instance.languages.Count);
		string englishPlay = Text("PlayAlexBtnLabel");
		Click("LanguageBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("LANGUAGE_ID"));
		Assert.Equal("Polski", Text("LanguageName"));
		Assert.NotEqual(englishPlay, Text("PlayAlexBtnLabel"));
		Assert.Equal(T("PLAY"), Text("PlayAlexBtnLabel"));
		Assert.Equal(T("LEVEL") + " 0", Text("StartLevelTxt"));

		// The reload reads the saved ID 1, and four more clicks wrap round the five languages to 0
		// (1 + 4 = 5, which is 0 mod 5).
		Load(0);
		Assert.Equal(1, LanguageManager.Instance.currentLanguageID);
		for (int i = 0; i < 4; i++) Click("LanguageBtn");
		Assert.Equal(0, LanguageManager.Instance.currentLanguageID);
		Assert.Equal(englishPlay, Text("PlayAlexBtnLabel"));
	}

	[Fact]
	public void Job05_RateAndMoreGamesOpenTheirPagesAndQuitQuits()
	{
		Load(0);
		// Opened pages are written to the console as "OpenURL:" lines. The console is restored in
		// finally so later output goes back to the real writer.
		TextWriter stdout = Console.Out;
		var captured = new StringWriter();
		Console.SetOut(captured);
		try
		{
			Click("RateBtn");
			Click("MoreGamesBtn");
		}
		finally { Console.SetOut(stdout); }
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", captured.ToString());
		Assert.Contains("OpenURL: http://games-studio.example/", captured.ToString());
		Assert.False(Player.QuitRequested);
		// Quitting only sets Player.QuitRequested.
		Click("QuitBtn");
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void Job06_NewsLabelShowsUntilTheButtonHasBeenSeen()
	{
		Load(0);
		Assert.True(Obj("NewsLabel").activeSelf);
		// The more-games button saves Others_btn_1 = 1, and on the next load the news label stays
		// hidden.
		Click("MoreGamesBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Others_btn_1"));
		Load(0);
		Assert.False(Obj("NewsLabel").activeSelf);
	}

	[Fact]
	public void Job07_TitleSwaysBetweenItsTwoAngles()
	{
		Load(0);
		Transform title = Obj("Title").transform;
		// Starting lowest at 90 and highest at 0 lets the first sample replace both. The x angle
		// is then sampled over 90 frames.
		float lowest = 90, highest = 0;
		for (int i = 0; i < 90; i++)
		{
			Player.Frame();
			float x = title.localEulerAngles.x;
			lowest = Math.Min(lowest, x);
			highest = Math.Max(highest, x);
		}
		Assert.InRange(lowest, 78.99f, 80f);
		Assert.InRange(highest, 88.5f, 89f);
	}
}
