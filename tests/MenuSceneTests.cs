// Tests: scene 1 (menu) account, daily prize, records, locations, tournaments, purchases, ads,
// special items and scene changes (jobs 8-10, 15-21), through the host's scene builders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Walks the menu scene through its jobs from the player's side: it opens the menu, clicks named
/// objects, sets inputs, and reads texts and PlayerPrefs. Register is the usual first step, because
/// it waits for the server to hand out a USER_ID. Tests that need special server behaviour start
/// their own server, with arguments such as --cheats or --tournament-seconds, and register it
/// before the menu opens. Some tests set up server state directly over HTTP, such as a finished
/// tournament with a prize. Localized texts are compared through T, the LanguageManager lookup.
/// </summary>
public class MenuSceneTests : GameTest
{
	static string T(string key) => LanguageManager.Instance.GetText(key);

	static int Register()
	{
		OpenMenu();
		Assert.True(Until(() => PlayerPrefs.GetInt("USER_ID", -1) != -1));
		return PlayerPrefs.GetInt("USER_ID");
	}

	[Fact]
	public void Job08_ANewPlayerIsRegisteredAndReturnsAsALoggedInPlayer()
	{
		Register();
		Assert.Equal("PL", PlayerPrefs.GetString("COUNTRY"));
		Assert.Equal(PlayerPrefs.GetString("USER_NAME"), Text("PlayerNameTxt"));
		Assert.True(Obj("ChangeNameBtn").activeSelf);

		OpenMenu();
		Assert.True(Until(() => Text("LeaderboardRankTxt") != ""));
		Assert.Matches("^" + T("LEADERBOARD_RANK") + @": \d+$", Text("LeaderboardRankTxt"));
		int rank = int.Parse(Text("LeaderboardRankTxt").Split(' ').Last());
		// The award shows only for ranks 1 to 3, so rank 4 hides it.
		Assert.Equal(rank <= 3, Get<Image>("AwardImg").enabled);
		// A player the server does not flag ends with ChujCiWdupe set to "nie".
		Assert.True(Until(() => PlayerPrefs.GetString("ChujCiWdupe", "") == "nie"));
	}

	[Fact]
	public void Job08_TheServersCheatVerdictResetsProgressNowAndAtEachStart()
	{
		// A server stand-in that calls its first player a cheat.
		Program.RegisterScenes(StartServer("--cheats 1"));
		// The first registered player gets id 1, which is the one --cheats 1 flags.
		Assert.Equal(1, Register());
		PlayerPrefs.SetInt("SILVER_COINS", 500);
		PlayerPrefs.SetInt("LEVEL", 4);
		OpenMenu();
		Assert.True(Until(() => PlayerPrefs.GetString("ChujCiWdupe", "") == "tak"));
		Assert.Equal(0, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal(0, PlayerPrefs.GetInt("LEVEL"));
		// The verdict zeroes progress and requests quit.
		Assert.True(Player.QuitRequested);

		Player.Reset();
		PlayerPrefs.SetInt("GOLD_COINS", 9);
		Load(0);
		// After the reset, loading the start scene alone zeroes progress again: gold set to 9
		// becomes 0.
		Assert.Equal(0, PlayerPrefs.GetInt("GOLD_COINS"));
	}

	[Fact]
	public void Job09_ChangeNameSendsTheTypedNameAndAnEmptyOneNothing()
	{
		Register();
		string name = PlayerPrefs.GetString("USER_NAME");
		Program.Set("ChangeNameInput", "");
		Click("ChangeNameBtn");
		Player.RunSeconds(0.5f);
		// An empty name changes nothing within 0.5 s.
		Assert.Equal(name, PlayerPrefs.GetString("USER_NAME"));

		Program.Set("ChangeNameInput", "Zbigniew");
		Click("ChangeNameBtn");
		Assert.True(Until(() => PlayerPrefs.GetString("USER_NAME") == "Zbigniew"));
		Assert.Equal("Zbigniew", Text("PlayerNameTxt"));
	}

	[Fact]
	public void Job10_TheDailyPrizeIsOfferedOnceADayAndCollected()
	{
		PlayerPrefs.SetInt("SILVER_COINS", 5);
		OpenMenu();
		Assert.True(Obj("DailyPrizePanel").activeSelf);
		// The amount is the text's first word and lies between 20 and 59.
		int prize = int.Parse(Text("DailyPrizeName").Split(' ')[0]);
		Assert.InRange(prize, 20, 59);
		Assert.Equal(prize + " " + T("SILVER_COINS"), Text("DailyPrizeName"));
		Click("DailyPrizeCollectBtn");
		Assert.Equal(5 + prize, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal((5 + prize).ToString(), Text("SilverCoinsTxt"));
		Assert.False(Obj("DailyPrizePanel").activeSelf);

		OpenMenu();
		// The same day's second opening offers no prize.
		Assert.False(Obj("DailyPrizePanel").activeSelf);
	}

	[Fact]
	public void Job15_OwnRecordsStepThroughTheFishCaught()
	{
		OpenMenu();
		Player.Frames(2);
		// The records button is disabled while there are no records.
		Assert.False(Get<Button>("FishRecordsBtn").interactable);

		PlayerPrefs.SetString("RECORDS", "1*2.5;4*1.2");
		Player.Frames(2);
		Click("FishRecordsBtn");
		Assert.True(Obj("FishViewContainer").activeSelf);
		Assert.Equal(T("FISH_1"), Text("FishViewName"));
		// Two decimals, with no space before "kg".
		Assert.Equal(T("WEIGHT") + " 2.50kg", Text("FishViewWeight"));
		// 2.5 kg beats the game's record for fish 1, so GAME_RECORD shows.
		Assert.Equal(T("GAME_RECORD"), Text("FishGamerecord"));
		Assert.Equal(T("FISHS") + " 1 / 2", Text("FishCountText"));
		// The model is shown with its Fish behaviour disabled.
		Assert.Contains(Player.SceneObjects, go => go.name == "Fish_1(Clone)" && !go.GetComponent<Fish>().enabled);

		Click("NextFishBtn");
		Assert.Equal(T("FISH_4"), Text("FishViewName"));
		// 1.2 kg is below fish 4's game record, so that 5 kg record shows instead.
		Assert.Equal(T("GAME_RECORD_IS") + " 5kg", Text("FishGamerecord"));
		Assert.DoesNotContain(Player.SceneObjects, go => go.name == "Fish_1(Clone)");
		Click("NextFishBtn");
		// Next after the last fish wraps to the first.
		Assert.Equal(T("FISHS") + " 1 / 2", Text("FishCountText"));
	}

	[Fact]
	public void Job16_LocationsShowStartOrTheirLicenceAndLoadTheirScene()
	{
		OpenMenu();
		GameObject free = Obj("Location2"), river = Obj("Location3");
		Assert.True(free.transform.Find("StartBtn").gameObject.activeSelf);
		Assert.False(free.transform.Find("UnlockPanel").gameObject.activeSelf);
		Assert.False(river.transform.Find("StartBtn").gameObject.activeSelf);
		Assert.Equal(T("LEVEL_REQUIRED") + " 2", river.transform.Find("UnlockPanel/PriceSilverTxt").GetComponent<Text>().text);
		Assert.Equal("5 " + T("COINS"), river.transform.Find("UnlockPanel/PriceGoldTxt").GetComponent<Text>().text);
		// Location 3 needs level 2 and 5 gold, and its silver button is hidden below that level.
		Assert.False(river.transform.Find("UnlockPanel/LicenceSilverBtn").gameObject.activeSelf);

		Click("StartBtn");
		Player.Frame();
		Assert.Equal(2, Player.LoadedLevel);
	}

	[Fact]
	public void Job16_ALicenceIsSoldForSilverOnlyAtTheLevelAndForGoldWhenAffordable()
	{
		PlayerPrefs.SetInt("SILVER_COINS", 1000);
		PlayerPrefs.SetInt("GOLD_COINS", 4);
		OpenMenu();
		LocationView river = Get<LocationView>("Location3");
		river.BuyLicence("SILVER");
		river.BuyLicence("GOLD");
		Assert.Equal("2", PlayerPrefs.GetString("LOCATIONS", "2"));
		// Below level 2 silver is refused, and 4 gold is short of 5, so LOCATIONS keeps its
		// default and no coins change.
		Assert.Equal(1000, PlayerPrefs.GetInt("SILVER_COINS"));

		PlayerPrefs.SetInt("LEVEL", 2);
		OpenMenu();
		// The second PriceSilverTxt belongs to location 3: 150 coins at level 2.
		Assert.Equal("150 " + T("COINS"), Text("PriceSilverTxt", 2));
		Click("LicenceSilverBtn");
		Assert.Equal("2;3", PlayerPrefs.GetString("LOCATIONS"));
		// 1000 − 150 = 850.
		Assert.Equal(850, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal("850", Text("SilverCoinsTxt"));
		Assert.True(Obj("Location3").transform.Find("StartBtn").gameObject.activeSelf);
		Click("StartBtn", 2);
		Player.Frame();
		Assert.Equal(3, Player.LoadedLevel);
	}

	/// <summary>
	/// n counts from 1; Skip(n-1).First() throws if there are fewer matches.
	/// </summary>
	static string Text(string name, int n) =>
		Player.SceneObjects.Where(go => go.name == name).Skip(n - 1).First().GetComponent<Text>().text;

	[Fact]
	public void Job17_TournamentPanelShowsTheRunningTournamentAndJoinsForFree()
	{
		Register();
		Click("TournamentsBtn");
		Assert.True(Until(() => Obj("PanelJoin").activeSelf));
		Player.Frame();
		Assert.Matches(@"^00:(0\d|10):\d\d$", Text("TimerText"));
		Assert.Matches(@"^\d+$", Text("ParticipantsNumText"));
		Assert.Contains(Text("TaskText"), new[] { T("TASK_0"), T("TASK_1"), T("TASK_2") });
		Assert.True(Obj("JoinFreeBtn").activeSelf);
		// At the default level the free entry shows and the silver entry does not.
		Assert.False(Obj("JoinSilverBtn").activeSelf);

		Click("JoinFreeBtn");
		Assert.True(Until(() => Obj("PanelEnter").activeSelf));
		Click("EnterTournamentBtn");
		Player.Frame();
		Assert.Equal(11, Player.LoadedLevel);
	}

	[Fact]
	public void Job17_PaidEntryTakesTheFeeOrOpensTheCoinsPanel()
	{
		PlayerPrefs.SetInt("LEVEL", 1);
		PlayerPrefs.SetInt("SILVER_COINS", 9);
		PlayerPrefs.SetInt("GOLD_COINS", 3);
		Register();
		Click("TournamentsBtn");
		Assert.True(Until(() => Obj("PanelJoin").activeSelf));
		// At LEVEL 1 the free entry is hidden.
		Assert.False(Obj("JoinFreeBtn").activeSelf);
		Click("JoinSilverBtn");
		// 9 silver is short of the fee, so the coins panel opens instead.
		Assert.True(Obj("PanelCoins").activeSelf);
		Assert.False(Obj("TournamentsViewContainer").activeSelf);

		Click("CloseCoinsBtn");
		// Going to locations and back reopens the tournament panel.
		Click("LocationBtn");
		Click("TournamentsBtn");
		Assert.True(Until(() => Obj("PanelJoin").activeSelf));
		Click("JoinGoldBtn");
		// The gold fee of 1 takes 3 down to 2.
		Assert.True(Until(() => PlayerPrefs.GetInt("GOLD_COINS") == 2));
		Assert.Equal("2", Text("GoldCoinsTxt"));
		Assert.True(Until(() => Obj("PanelEnter").activeSelf));
	}

	[Fact]
	public void Job17_APrizeFromTheLastTournamentIsOfferedAndCollected()
	{
		// A server stand-in whose tournaments last two seconds.
		string server = StartServer("--tournament-seconds 2");
		Program.RegisterScenes(server);
		PlayerPrefs.SetInt("LEVEL", 1);
		PlayerPrefs.SetInt("SILVER_COINS", 100);
		int id = Register();
		string user = id.ToString(), scored;
		do
		{
			string[] data = Post(server, "Tournament", ("QUERY", "GET_CURRENT_TOURNAMENT_DATA"), ("USER_ID", user)).Split('*');
			Post(server, "Tournament", ("QUERY", "JOIN_TOURNAMENT"), ("USER_ID", user), ("FEE_TYPE", "SILVER"), ("FEE_VALUE", "10"));
			// Uses the tournament id from field 7 and the task id from field 4 of the current
			// data. The loop repeats until the server answers OK.
			scored = Post(server, "Tournament", ("QUERY", "SET_CURRENT_TOURNAMENT_FISH"), ("USER_ID", user), ("TOURNAMENT_ID", data[7]),
				("FISH_ID", "4"), ("FISH_WEIGHT", "2.5"), ("TASK_ID", data[4]));
		} while (scored != "OK");
		// Real time, so the 2-second tournament is over.
		System.Threading.Thread.Sleep(2500);

		Click("TournamentsBtn");
		Assert.True(Until(() => Obj("PanelGetPrizeTournament").activeSelf));
		Assert.Equal(T("WON_CONGRAT_BACK_1"), Text("CongratulationText"));
		Assert.Equal("7", Text("WonSilverText"));
		// 70% of the 10-silver pool gives 7, and gold gets the minimum of 1.
		Assert.Equal("1", Text("WonGoldText"));
		Assert.Equal("1", Text("Trophies1Text"));
		Click("CollectPrizeBtn");
		// The fee was paid only over HTTP, so local silver goes from 100 to 107.
		Assert.Equal(107, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal(1, PlayerPrefs.GetInt("GOLD_COINS"));
		Assert.False(Obj("PanelGetPrizeTournament").activeSelf);
		// Half a second lets the collect request reach the server before it is queried.
		Player.RunSeconds(0.5f);
		Assert.StartsWith("1*0*0*-1", Post(server, "Tournament", ("QUERY", "GET_PLAYER_TOURNAMENTS"), ("USER_ID", user)));
	}

	[Fact]
	public void Job17_MultiplayerSwitchIsStored()
	{
		OpenMenu();
		Click("TournamentsBtn");
		Player.Frame();
		Assert.Equal("Off", Text("MultiplayerSliderText"));
		Program.Set("MultiplayerSlider", "1");
		Assert.Equal("ON", PlayerPrefs.GetString("MULTIPLAYER"));
		// The switch stores "ON", the value Online sets in the fishing tests.
		Assert.Equal("On", Text("MultiplayerSliderText"));
		OpenMenu();
		Click("TournamentsBtn");
		Player.Frame();
		// The stored switch is restored when the menu reopens.
		Assert.Equal(1f, Get<Slider>("MultiplayerSlider").value);
	}

	[Fact]
	public void Job18_PurchasesAreAnsweredUnpaidAndGrantNothing()
	{
		OpenMenu();
		Click("CoinsBtn");
		Click("Buy_gold_coins_10");
		Click("Buy_no_ads");
		Assert.Equal(0, PlayerPrefs.GetInt("GOLD_COINS"));
		Assert.Equal(0, PlayerPrefs.GetInt("NO_ADS"));
		// A bare MainGameScript lets RemoveAds run outside a lake.
		new GameObject("MainGameScript").AddComponent<MainGameScript>().RemoveAds();
		Assert.Equal(0, PlayerPrefs.GetInt("NO_ADS"));
		// Three "not paid" logs: two purchase buttons and RemoveAds.
		Assert.Equal(3, Logs.Count(l => l.Contains("not paid")));
	}

	[Fact]
	public void Job19_TheAdPanelIsHiddenByTheNoAdAnswerOrAfterTenSeconds()
	{
		OpenMenu();
		Assert.False(Obj("ADPanel").activeSelf);
		// The no-ad answer has already hidden the panel.
		Assert.Contains(Logs, l => l.Contains("OnFailedToReceiveAdInterstitial"));

		// Without the listener (it lives from the start scene on) the panel waits for its timeout.
		Load(1);
		// Reloading without the listener leaves the panel waiting for its timeout.
		UnityEngine.Object.DestroyImmediate(The<AdmobAdListener>().gameObject);
		Load(1);
		Assert.True(Obj("ADPanel").activeSelf);
		Player.RunSeconds(9.5f);
		Assert.True(Obj("ADPanel").activeSelf);
		Player.RunSeconds(0.6f);
		// Still shown at 9.5 s, gone by 10.1 s.
		Assert.False(Obj("ADPanel").activeSelf);
	}

	[Fact]
	public void Job19_DebugButtonsGiveGoldAndTurnAdsOff()
	{
		OpenMenu();
		int failures = Logs.Count(l => l.Contains("OnFailedToReceiveAdInterstitial"));
		Click("CoinsBtn");
		Click("ShowAdsBtn");
		// ShowAdsBtn makes one more ad request.
		Assert.Equal(failures + 1, Logs.Count(l => l.Contains("OnFailedToReceiveAdInterstitial")));
		Click("DevTestBtn");
		Assert.Equal(1000, PlayerPrefs.GetInt("GOLD_COINS"));
		Assert.True(Obj("NoAdsBtn").activeSelf);
		Click("NoAdsDebugBtn");
		// The coin views are refreshed by hand before the NoAdsBtn check.
		The<EquipmentAndStore>().ShowCoinsvalues();
		Assert.False(Obj("NoAdsBtn").activeSelf);
		failures = Logs.Count(l => l.Contains("OnFailedToReceiveAdInterstitial"));
		Load(1);
		Assert.False(Obj("ADPanel").activeSelf);
		Player.RunSeconds(11);
		// With ads off there is no panel and no new request in 11 s.
		Assert.Equal(failures, Logs.Count(l => l.Contains("OnFailedToReceiveAdInterstitial")));
	}

	[Fact]
	public void Job20_ASpecialButtonIsSwappedForItsItemAndButtonZeroReturns()
	{
		OpenMenu();
		Click("SpecialBtn0");
		Assert.False(Obj("SpecialBtn0").activeSelf);
		GameObject item = Obj("SpecialItem0(Clone)");
		// The item is created under the Canvas.
		Assert.Same(Obj("Canvas").transform, item.transform.parent);
		Player.Frames(2);
		Assert.False(Obj("SpecialBtn0").activeSelf);
		Click("CloseSpecialBtn");
		Player.Frames(2);
		// The button stays hidden while the item is open and returns after it closes.
		Assert.True(Obj("SpecialBtn0").activeSelf);

		Click("SettingsBtn");
		Player.Frame();
		// Settings hides the special button too.
		Assert.False(Obj("SpecialBtn0").activeSelf);
		Click("CloseSettingsBtn");
		Player.Frame();
		Assert.True(Obj("SpecialBtn0").activeSelf);
	}

	[Fact]
	public void Job21_BackLoadsTheStartAndTheLeaderboardButtonScene9()
	{
		OpenMenu();
		Click("LeaderBoardBtn");
		Player.Frame();
		Assert.Equal(9, Player.LoadedLevel);
		OpenMenu();
		Click("BackBtn");
		Player.Frame();
		Assert.Equal(0, Player.LoadedLevel);
	}
}
