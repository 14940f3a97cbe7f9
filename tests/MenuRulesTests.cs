// Tests: the rules the menu jobs rest on: level-up, the server's error answers and a server that
// cannot be reached, and a tournament the player is already in.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the menu rules that the scene tests rely on: Store's level-up arithmetic on PlayerPrefs,
/// the menu's reaction to a server that refuses an unknown id or cannot be reached, and that
/// joining an already joined tournament enters it.
/// </summary>
public class MenuRulesTests : GameTest
{
	[Fact]
	public void LevelUpCarriesSurplusExperienceAndResetsTheShareFlagPastLevelOne()
	{
		Load(0);
		Store store = The<Store>();
		PlayerPrefs.SetInt("SHARE_FB", 1);
		PlayerPrefs.SetInt("EXP", 49);
		Assert.False(store.CheckLevelDone());
		PlayerPrefs.SetInt("EXP", 60);
		// 49 falls short and 60 passes, leaving 10 in surplus at level 1. The share flag is kept
		// at that level.
		Assert.True(store.CheckLevelDone());
		Assert.Equal((1, 10, 1), (PlayerPrefs.GetInt("LEVEL"), PlayerPrefs.GetInt("EXP"), PlayerPrefs.GetInt("SHARE_FB")));
		PlayerPrefs.SetInt("EXP", 100);
		Assert.True(store.CheckLevelDone());
		// Exactly 100 reaches level 2 with nothing left over, and the share flag is reset.
		Assert.Equal((2, 0, 0), (PlayerPrefs.GetInt("LEVEL"), PlayerPrefs.GetInt("EXP"), PlayerPrefs.GetInt("SHARE_FB")));
		Assert.Contains(Logs, l => l.Contains("Current Level 2"));
		Assert.Equal(201, store.GetScore());
		// Past the last level (9 of 10) the checks go on with its threshold.
		PlayerPrefs.SetInt("LEVEL", 9);
		PlayerPrefs.SetInt("EXP", 2600);
		Assert.True(store.CheckLevelDone());
		// From level 9, 2600 experience rises once to level 10; a second check passes nothing.
		Assert.False(store.CheckLevelDone());
		Assert.Equal(10, PlayerPrefs.GetInt("LEVEL"));
	}

	[Fact]
	public void AnUnknownPlayerIsRefusedByTheServerAndKeepsItsProgress()
	{
		PlayerPrefs.SetInt("USER_ID", 99999);
		PlayerPrefs.SetInt("SILVER_COINS", 30);
		OpenMenu();
		Assert.True(Until(() => Logs.Contains("ERROR login player") && Logs.Contains("ERROR setup player")));
		Assert.Equal("", Text("LeaderboardRankTxt"));
		Assert.False(Obj("ChangeNameBtn").activeSelf);
		Assert.Equal(30, PlayerPrefs.GetInt("SILVER_COINS"));
		// A refused player never gets the ChujCiWdupe key.
		Assert.False(PlayerPrefs.HasKey("ChujCiWdupe"));
	}

	[Fact]
	public void AServerThatCannotBeReachedLeavesThePlayerUnregistered()
	{
		// Nothing answers on port 9 of the loopback address.
		Program.RegisterScenes("http://127.0.0.1:9");
		OpenMenu();
		Click("TournamentsBtn");
		Assert.True(Until(() => Logs.Count(l => l.StartsWith("Error downloading")) >= 3));
		Assert.Equal(-1, PlayerPrefs.GetInt("USER_ID", -1));
		Assert.False(Obj("ChangeNameBtn").activeSelf);
		Assert.False(Obj("PanelJoin").activeSelf);
		Assert.Equal("", Get<UnityEngine.UI.Text>("TimerText").text);
	}

	[Fact]
	public void JoiningATournamentAlreadyJoinedEntersIt()
	{
		OpenMenu();
		Assert.True(Until(() => PlayerPrefs.GetInt("USER_ID", -1) != -1));
		Click("TournamentsBtn");
		Assert.True(Until(() => Obj("PanelJoin").activeSelf));
		TournamentPanel panel = The<TournamentPanel>();
		panel.JoinBtn("FREE");
		Assert.True(Until(() => Obj("PanelEnter").activeSelf));
		// The second call with FREE enters scene 11 instead of joining again.
		panel.JoinBtn("FREE");
		Assert.True(Until(() => Player.LoadedLevel == 11));
	}
}
