// Tests: the rules the fishing rests on: gear used up, fish records, line tension and breaks, ads
// after catches, and tournament scoring.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the game rules under fishing with fixed seeds: bait and lure stock used up by bites and
/// snaps, line stock taken by casts, cast range, local and server fish records, line tension under
/// burst reeling, missed bites, the ad count after catches, and tournament scoring at scene 11.
/// Many tests skip the catch and call Keep, which writes a fish onto the angler's CastFish and
/// calls KeepFish directly. Tests that need a server start their own and register it before the
/// lake loads.
/// </summary>
public class FishingRulesTests : FishingTest
{
	// Seeds: the first spinning bite at lake 3 (lure 3, reeled as in SpinForABite) is a 4.1 kg zander;
	// at lake 2 the first bite on bait 1 is a 0.2 kg roach.
	const int ZanderSeed = 16, BaitSeed = 42;

	// Lets the spinning lure sink for 2 s, then reels for 2 s, until a fish bites or the lure is in.
	static bool SpinForABite()
	{
		while (Angler.isTrowed)
		{
			Player.RunSeconds(2);
			Game.RollingButton(true);
			// Within stops early on a bite or when the lure is in; checking IsBranie again tells
			// the two cases apart.
			bool bite = Within(2, () => Game.IsBranie || !Angler.isTrowed) && Game.IsBranie;
			// The reel button is released on both outcomes, so the caller strikes with the reel
			// still.
			Game.RollingButton(false);
			if (bite) return true;
		}
		return false;
	}

	// What landing and keeping this fish does (KeepFish reads the landed fish from the angler).
	static void Keep(int fishId, float weight)
	{
		Angler.CastFish.FishID = fishId;
		Angler.CastFish.fish_weight = weight;
		Angler.CastFish.exp = 1;
		// Coins are 0, so any silver a test sees comes from record rewards.
		Angler.CastFish.coins = 0;
		Game.KeepFish();
	}

	[Fact]
	public void EachFloatBiteUsesOneBaitAndTheLastLeavesTheListForBait0()
	{
		PlayerPrefs.SetString("LURES", "0*-1;1*1");
		StartFishing(2, BaitSeed);
		Game.ChooseLure(1);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.Equal(5, Angler.CastFish.FishID);
		// One bite uses the only unit of bait 1.
		Assert.Equal("0*-1;-1*-1", PlayerPrefs.GetString("LURES"));
		// With bait 1 used up, the current lure falls back to lure 0.
		Assert.Equal(0, Game.PlayerCurrentLure.Id);
		// Lure 0's button shows no count.
		Assert.Equal("", Get<chooseItemBtn>("LureButton").TextCount.text);
		Assert.Equal(0, Game.PlayerLures.Single(l => l.Id == 1).quantity);
		Assert.True(Reel());
		Click("ReleaseButton");
		Player.Frame();
		Click("LureButton");
		Player.Frames(20);
		// Only lure 0 is left in the list.
		Assert.Equal(1, Count("LureItem"));
	}

	[Fact]
	public void ASnapCostsTheSpinningLureAndTheLastMetreOfALineFallsBackToLine0()
	{
		PlayerPrefs.SetString("LURES", "0*-1;3*1");
		PlayerPrefs.SetString("LINES", "0*-1;1*2");
		StartFishing(3, ZanderSeed);
		Game.ChooseLure(3);
		Game.ChooseLine(1);
		Cast(new Vector3(0, 0, 14));
		Assert.Equal("0*-1;1*1", PlayerPrefs.GetString("LINES"));
		Assert.True(SpinForABite());
		// A spinning bite: the fish marker turns red and the strike text pulses.
		Player.Frame();
		Assert.Equal(Color.red, Get<UnityEngine.UI.Image>("SpinNavigationFish").color);
		Assert.True(Get<UnityEngine.UI.Text>("FishTakeText").enabled);
		Stick(0, 1);
		Player.Frames(3);
		Stick(0, 0);
		Assert.Equal(2, Angler.CastFish.FishID);
		// The strike alone costs no lure.
		Assert.Equal("0*-1;3*1", PlayerPrefs.GetString("LURES"));
		Assert.False(Reel());
		Assert.True(Game.FishCutOut);
		Assert.Equal("0*-1;-1*-1", PlayerPrefs.GetString("LURES"));
		Assert.Equal("0*-1;-1*-1", PlayerPrefs.GetString("LINES"));
		Assert.Equal(0, Game.PlayerCurrentLure.Id);
		Assert.Equal(0, Game.CurrentLine.Id);
		Assert.Equal(0.1f, Angler.Line_strength_max);
		Assert.Null(GameObject.Find("Lure_3(Clone)"));
		Click("LineButton");
		Player.Frames(20);
		Assert.Equal(1, Count("LineItem"));
	}

	[Fact]
	public void AFarCastWithinTheRodsRangeLandsOnTheTarget()
	{
		PlayerPrefs.SetString("RODS", "0*-1;2*-1");
		StartFishing();
		Game.ChooseRod(2);
		Cast(new Vector3(0, 0, 41));
		Assert.True(Angler.isTrowed);
		// Rod 2 reaches 41 m, and the lure lands within 0.01 of the target marker.
		Assert.True(Vector3.Distance(GameObject.Find("DestPointTrow").transform.position, LureEnd) < 0.01f);
	}

	[Fact]
	public void RecordsKeepEachSpeciesHeaviestAndTheGameRecordIsPaidOnce()
	{
		StartFishing();
		Keep(1, 0.8f);
		Assert.Equal("1*0.8", PlayerPrefs.GetString("RECORDS"));
		Keep(1, 0.5f);
		Keep(2, 3f);
		// The lighter 0.5 kg perch leaves the 0.8 record in place.
		Assert.Equal("1*0.8;2*3", PlayerPrefs.GetString("RECORDS"));
		Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_RECORDS"));
		Assert.False(Shown("PanelInfoContainer"));
		// The game's perch record is 1.5 kg: the first one above it is a game record, paid 3 gold.
		Keep(1, 1.6f);
		Assert.Equal("1*1.6;2*3", PlayerPrefs.GetString("RECORDS"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_RECORDS"));
		Assert.Equal(Lang("NEW_RECORD") + " " + Lang("FISH_1") + "!", Text("PanelInfoTitle"));
		Click("PanelInfoOkButton");
		// The 3 gold are credited once the panel's OK is clicked.
		Assert.Equal(3, PlayerPrefs.GetInt("GOLD_COINS"));
		Keep(1, 1.7f);
		// 1.7 raises the player's record, but the game record was already paid: no count and no
		// panel.
		Assert.Equal("1*1.7;2*3", PlayerPrefs.GetString("RECORDS"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_RECORDS"));
		Assert.False(Shown("PanelInfoContainer"));
	}

	[Fact]
	public void TheServersRecordPays25SilverOnlyWhenBeaten()
	{
		string server = StartServer("");
		Program.RegisterScenes(server);
		// The server only stores records for a registered id, so the id is saved before the lake
		// loads.
		PlayerPrefs.SetInt("USER_ID", int.Parse(Post(server, "LeaderBoard", ("QUERY", "REGISTER")).Split('*')[0]));
		StartFishing();
		Keep(7, 0.9f);
		Assert.True(Until(() => Shown("FishRecordInfoPanel"), 10));
		// Keep pays no coins, so all 25 silver come from the server record.
		Assert.Equal(25, PlayerPrefs.GetInt("SILVER_COINS"));
		Click("FishRecordOkButton");
		Keep(7, 0.5f);
		// Waits for the server's NOT_BEAT_RECORD answer in the log, then lets two frames apply it.
		Until(() => Logs.Contains("NOT_BEAT_RECORD"), 10);
		Player.Frames(2);
		Assert.False(Shown("FishRecordInfoPanel"));
		Assert.Equal(25, PlayerPrefs.GetInt("SILVER_COINS"));
	}

	[Fact]
	public void ReelingInBurstsLetsTheTensionFallSoAFishTooHeavyForSteadyReelingIsLanded()
	{
		PlayerPrefs.SetString("LINES", "0*100");
		StartFishing(3, BreamSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.True(Angler.CastFish.fish_weight > 2f);
		bool braked = false;
		// Runs at most 3000 frames. The reel is released above 0.9 and pressed below 0.3; in
		// between, the button keeps its last state.
		for (int i = 0; i < 3000 && Angler.isCathFish && !Angler.isGetFish; i++)
		{
			float bar = Angler.LineStrengthBar.size;
			if (bar > 0.9f) Game.RollingButton(false);
			if (bar < 0.3f) Game.RollingButton(true);
			// Records that the tension passed 0.9, so the pauses were needed.
			braked |= bar > 0.9f;
			Player.Frame();
		}
		Game.RollingButton(false);
		Player.Frames(2);
		Assert.True(braked);
		Assert.True(Angler.isGetFish);
		Assert.False(Game.FishCutOut);
	}

	[Fact]
	public void ABiteNotStruckInTimeIsLost()
	{
		StartFishing(2, RoachSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Until(() => Game.IsBranie, 30));
		// An unstruck bite ends within 3.1 s.
		Assert.True(Within(3.1f, () => !Game.IsBranie));
		Player.Frame();
		Assert.False(Angler.isCathFish);
		Assert.Null(The<Fish>());
		Assert.Equal(Color.white, Get<UnityEngine.UI.Image>("FloatNavigationFloat").color);
		// A push after the bite has gone hooks nothing.
		Stick(0, 1);
		Player.Frames(3);
		Assert.False(Angler.isCathFish);
	}

	[Fact]
	public void AdsComeAfterFiveKeptOrSixReleasedFishUnlessRemoved()
	{
		PlayerPrefs.SetString("COUNTRY", "PL");
		StartFishing();
		for (int i = 0; i < 4; i++) Keep(1, 0.2f);
		Assert.False(Shown("AdPanel"));
		Keep(1, 0.2f);
		// The fifth kept fish brings the ad panel.
		Assert.True(Shown("AdPanel"));
		// The ad stand-in has no ad to show: the panel goes.
		Assert.True(Until(() => !Shown("AdPanel"), 3));
		for (int i = 0; i < 5; i++) Game.ReleaseFish();
		Assert.False(Shown("AdPanel"));
		Game.ReleaseFish();
		// Released fish are counted separately, and the sixth brings the panel.
		Assert.True(Shown("AdPanel"));
		Assert.True(Until(() => !Shown("AdPanel"), 3));
		PlayerPrefs.SetInt("NO_ADS", 1);
		for (int i = 0; i < 6; i++) Keep(1, 0.2f);
		// With NO_ADS set, six kept fish show no panel.
		Assert.False(Shown("AdPanel"));
	}

	// A registered player who joined the running tournament (as the menu does), at scene 11.
	static string Tournament(string server, string fee = "FREE")
	{
		Program.RegisterScenes(server);
		// REGISTER answers "id*name".
		string[] me = Post(server, "LeaderBoard", ("QUERY", "REGISTER")).Split('*');
		PlayerPrefs.SetInt("USER_ID", int.Parse(me[0]));
		PlayerPrefs.SetString("USER_NAME", me[1]);
		// Joins with fee value 0, then loads scene 11 directly.
		Post(server, "Tournament", ("QUERY", "JOIN_TOURNAMENT"), ("USER_ID", me[0]), ("FEE_TYPE", fee), ("FEE_VALUE", "0"));
		StartFishing(11);
		return me[1];
	}

	[Fact]
	public void TheBiggestFishTaskSendsOnlyABetterFishAndSecondPlaceWins20Percent()
	{
		string server = StartServer("--tournament-seconds 6");
		string rival = Post(server, "LeaderBoard", ("QUERY", "REGISTER")).Split('*')[0];
		Post(server, "Tournament", ("QUERY", "JOIN_TOURNAMENT"), ("USER_ID", rival), ("FEE_TYPE", "SILVER"), ("FEE_VALUE", "10"));
		// The rival holds first place with fish 4 at 2.00 kg.
		Post(server, "Tournament", ("QUERY", "SET_CURRENT_TOURNAMENT_FISH"), ("USER_ID", rival), ("TOURNAMENT_ID", "1"), ("FISH_ID", "4"), ("FISH_WEIGHT", "2.00"), ("TASK_ID", "0"));
		string name = Tournament(server);
		TournamentScene tournament = The<TournamentScene>();
		Assert.True(Until(() => Text("Place1Value") == "2.00 kg", 10));
		Keep(3, 1.2f);
		Assert.True(Until(() => Text("Place2Name") == name, 10));
		// 0.8 kg does not beat the player's best of 1.2.
		Keep(3, 0.8f);
		Player.Frames(2);
		Assert.Equal(2, tournament.TotalFish);
		Assert.Equal(2f, tournament.TotalFishWeight, 3);
		Assert.Equal(1.2f, tournament.LastBestFishWeight);
		// Only the first fish drew an OK from the server, while the local totals below count both
		// fish.
		Assert.Equal(1, Logs.Count(l => l == "OK"));
		Assert.Equal("1.20 kg", Text("Place2Value"));

		Player.Paced = true;
		Assert.True(Until(() => Shown("TournamentDone") && Text("Result2Name") == name, 10));
		Player.Paced = false;
		// The weight shows without a trailing zero: 1.2, not 1.20.
		Assert.Equal(Lang("FISH_3") + " " + Lang("WEIGHT") + " 1.2 kg", Text("Result2Desc"));
		// The player holds a place, so the separate own-place row stays hidden.
		Assert.False(Shown("YouPlace"));
		Click("TournamentDoneOkButton");
		Assert.Equal(Lang("WON_CONGRAT_2"), Text("WinerText"));
		Assert.Equal("2", Text("PrizeSilver"));
		// Second place gets 20%: 10 silver gives 2, and the empty gold pool still pays the minimum
		// of 1.
		Assert.Equal("1", Text("PrizeGold"));
	}

	[Fact]
	public void WithoutAPlaceTheResultsShowYoursAndOkReturnsToTheMenu()
	{
		Tournament(StartServer("--tournament-seconds 4"));
		Player.Paced = true;
		// With no rival and no fish the player has no place, so the own-place row shows.
		Assert.True(Until(() => Shown("TournamentDone") && Shown("YouPlace"), 8));
		Player.Paced = false;
		Player.Frames(2);
		Assert.Equal(PlayerPrefs.GetString("USER_NAME"), Text("YouPlaceName"));
		Click("TournamentDoneOkButton");
		Player.Frame();
		// Without a prize, OK goes straight to menu scene 1.
		Assert.Equal(1, Player.LoadedLevel);
	}
}
