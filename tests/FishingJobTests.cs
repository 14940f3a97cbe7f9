// Tests: one per fishing job (../shared/JOBS.md 23-39), driven the way a player does it at a lake.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact saves the profile values it needs in PlayerPrefs before StartFishing. It then steps
/// the game with Player frames or seconds and checks scene objects, UI texts and the PlayerPrefs
/// the game writes back. A seed given to StartFishing or Player.Seed picks the random sequence, so
/// a run meets the same fish each time.
/// </summary>
public class FishingJobTests : FishingTest
{
	[Fact]
	public void Job23_StartShowsChosenAnglerFooterClothBoatGraphicsAndGear()
	{
		// These values go in before StartFishing because the asserts below expect the started
		// scene to show them: the HUMAN choice, the level, the experience and both coin counts.
		PlayerPrefs.SetString("HUMAN", "MARIETTA");
		PlayerPrefs.SetInt("LEVEL", 2);
		PlayerPrefs.SetInt("EXP", 40);
		PlayerPrefs.SetInt("SILVER_COINS", 120);
		PlayerPrefs.SetInt("GOLD_COINS", 3);
		// Entries are id*value pairs split by ';'. Ids 2 and 3 come back below as the angler's
		// cloth material and the boat model.
		PlayerPrefs.SetString("OTHERS", "0*-1;2*1;3*1");
		PlayerPrefs.SetString("GFX_LEVEL", "HIGH");
		PlayerPrefs.SetString("RODS", "0*-1;2*-1");
		PlayerPrefs.SetString("LINES", "0*80");
		// The first argument picks the lake, here lake 3; Job28 uses the same argument for lake 2.
		StartFishing(3);

		Store store = The<Store>();
		// Choosing MARIETTA turns the Alex model off and makes Marietta the angler, with the
		// camera following her ViewCameraPoint.
		Assert.False(Obj("Alex").activeSelf);
		Assert.Same(Obj("Marietta"), Angler.gameObject);
		Assert.Same(Obj("Marietta").transform.Find("ViewCameraPoint"), Camera.main.GetComponent<SmoothFollow>().target);
		Assert.Equal(Lang("LEVEL") + " 2", Text("LevelFooter"));
		// Experience reads as current / next threshold: 40 of level 2's 200, while level 1's
		// threshold is 100 (see Job31).
		Assert.Equal(Lang("EXPERIENCE") + " 40 / 200", Text("ExpFooter"));
		Assert.Equal("120", Text("SilverCoinsFooter"));
		Assert.Equal("3", Text("GoldCoinsFooter"));
		Assert.Same(store.GameOthers[2].cloth_material_female, Obj("Marietta").transform.Find("objdefault").GetComponent<Renderer>().material);
		Assert.Same(store.GameOthers[3].Model, Game.CurrentBoat.Model);
		// GFX_LEVEL HIGH gives fog and refractive water; Job24 shows that LOW turns the fog off.
		Assert.True(RenderSettings.fog);
		Assert.Equal(Water.WaterMode.Refractive, The<Water>().m_WaterMode);
		Assert.Equal(new[] { 0, 2 }, Game.PlayerRods.Select(r => r.Id));
		Assert.Equal(0, Game.CurrentRod.Id);
		Assert.Equal("Rod_0(Clone)", Game.CurrentRod.Model.name);
		Assert.Equal(80, Game.CurrentLine.lenght);
		Assert.Equal("80m", Get<chooseItemBtn>("LineButton").TextCount.text);
		// The first lure is a float type, so the float, hook and leader buttons show; Job24 hides
		// them for lure 3.
		Assert.Equal(MainGameScript.LuresBalts.Type.float_type, Game.PlayerCurrentLure.type);
		Assert.True(Shown("FloatButton") && Shown("HookButton") && Shown("LurePrzypon"));
	}

	[Fact]
	public void Job24_GearListsOpenCloseAndChooseItemsPlacesAndGraphics()
	{
		// Rods 0 and 2 and lures 0 and 3 are saved, with three of lure 3. The second item of each
		// list is the one chosen below.
		PlayerPrefs.SetString("RODS", "0*-1;2*-1");
		PlayerPrefs.SetString("LURES", "0*-1;3*3");
		StartFishing();
		Click("RodButton");
		Player.Frames(20);
		Assert.True(Game.GetComponent<ChoosePanelControl>().isPanelShow);
		Assert.Equal(2, Count("RodItem"));
		// Item numbers count from 1: item 2 of the two rods is rod 2, and the list still holds
		// both rods afterwards.
		Click("RodItem", 2);
		Player.Frame();
		Assert.Equal(2, Game.CurrentRod.Id);
		Assert.Equal("Rod_2", Get<chooseItemBtn>("RodButton").Icon.sprite.name);
		Assert.Equal(2, Count("RodItem"));

		// Another button while a list is open only closes it; the next click opens the other list.
		Click("LureButton");
		Player.Frames(20);
		Assert.False(Shown("RodsPanel") || Shown("LuresPanel"));
		Click("LureButton");
		Player.Frames(20);
		// Item 2 of the lure list is lure 3, and its count of 3 from LURES is what the lure button
		// shows.
		Click("LureItem", 2);
		Player.Frame();
		Assert.Equal(3, Game.PlayerCurrentLure.Id);
		Assert.Equal(4, Game.PlayerCurrentLure.Skutecznosc);
		Assert.Equal("3", Get<chooseItemBtn>("LureButton").TextCount.text);
		// With lure 3 the float, hook and leader buttons hide, and the lure's model is cloned into
		// the scene.
		Assert.False(Shown("FloatButton") || Shown("HookButton") || Shown("LurePrzypon"));
		Assert.NotNull(GameObject.Find("Lure_3(Clone)"));

		// This click closes the open lure list, so the place button after it opens its list at
		// once.
		Click("LureButton");
		Player.Frames(20);
		Click("PlaceButton");
		Player.Frames(20);
		Assert.Equal(3, Count("PlaceItem"));
		// Place item 2 is place index 1, which stands the angler at (15, 1, -2). No frame runs
		// before the check, so the move has to happen at once.
		Click("PlaceItem", 2);
		Assert.Equal(new Vector3(15, 1, -2), Angler.transform.position);
		Assert.Equal(1, Game.CurrentPlace);

		Click("PlaceButton");
		Player.Frames(20);
		Click("SettingsButton");
		Player.Frames(20);
		// Setting the GfxLOW control saves LOW and turns the fog off; calling SetGraphics with
		// HIGH brings both back.
		Program.Set("GfxLOW", "true");
		Assert.Equal("LOW", PlayerPrefs.GetString("GFX_LEVEL"));
		Assert.False(RenderSettings.fog);
		Program.Call("ChoosePanelControl.SetGraphics", "HIGH");
		Assert.Equal("HIGH", PlayerPrefs.GetString("GFX_LEVEL"));
		Assert.True(RenderSettings.fog);
	}

	[Fact]
	public void Job25_StickWalksTheAnglerTheCameraFollowsAndSwitchesToFirstPerson()
	{
		StartFishing();
		Vector3 start = Angler.transform.position, camera = Camera.main.transform.position;
		// Half stick forward for 15 frames should walk about 1 m along +z (0.9 to 1.1) and pull
		// the camera more than 0.5 m the same way.
		Stick(0, 0.5f);
		Player.Frames(15);
		Assert.True(Angler.IsWalking);
		Assert.True(Angler.Anims.GetCurrentAnimatorStateInfo(0).IsName("Walking"));
		Assert.InRange(Angler.transform.position.z - start.z, 0.9f, 1.1f);
		Assert.True(Camera.main.transform.position.z > camera.z + 0.5f);
		// Walking on meets the water and goes no further.
		Player.RunSeconds(3);
		Assert.InRange(Angler.transform.position.z, 1f, FishingScene.ShoreZ + 0.1f);
		Stick(0, 0);
		Player.Frames(2);
		Assert.False(Angler.IsWalking);

		// The camera toggle is tried with the lure cast out at z 14. Each click flips between
		// first person, which uses ViewCameraPoint and SmoothLookAt, and the follow camera. The
		// button's sprite names the current mode.
		Cast(new Vector3(0, 0, 14));
		Click("CameraButton");
		Player.Frames(2);
		Assert.Equal(Human.Camera_mode.first_person, Angler.CameraMode);
		Assert.Equal(Camera.main.transform.position, GameObject.Find("ViewCameraPoint").transform.position);
		Assert.True(Camera.main.GetComponent<SmoothLookAt>().enabled);
		Assert.Equal("CameraFirstPerson", Get<Image>("CameraButton").sprite.name);
		Click("CameraButton");
		Player.Frames(2);
		Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
		Assert.Equal("CameraNormal", Get<Image>("CameraButton").sprite.name);
	}

	[Fact]
	public void Job26_TapPlacesTheTargetOnWaterAndTheCastFliesThereUsingOneMetreOfLine()
	{
		PlayerPrefs.SetString("RODS", "0*-1;3*-1");
		PlayerPrefs.SetString("LINES", "0*100");
		StartFishing();
		// DestPointTrow is the cast target. It starts at z 12, and the first tap must leave that
		// unchanged.
		Transform target = GameObject.Find("DestPointTrow").transform;
		// Rod 0 reaches 30 m: a tap farther away leaves the target where it was.
		Tap(new Vector3(0, 0, 40));
		Assert.Equal(12f, target.position.z, 2);
		// On the shore the target is no place to cast to.
		Tap(new Vector3(0, 0, 0));
		Assert.False(Shown("TrowButton"));
		Tap(new Vector3(2, 0, 14));
		// The tap on water at (2, 0, 14) puts the target 1.8 m below that point, at y -1.8, and
		// brings the throw button back.
		Assert.True(Vector3.Distance(new Vector3(2, -1.8f, 14), target.position) < 0.01f);
		Assert.True(Shown("TrowButton"));

		// The throw hides the choose panel and sets isTrow. isTrowed must follow within 5 s, with
		// the lure end on the target.
		Click("TrowButton");
		Player.Frames(10);
		Assert.True(Angler.isTrow);
		Assert.False(Shown("ChoosePanel"));
		Assert.True(Until(() => Angler.isTrowed, 5));
		Assert.True(Vector3.Distance(target.position, LureEnd) < 0.01f);
		// One cast uses one metre of line: 0*100 becomes 0*99, and the button reads 99m.
		Assert.Equal("0*99", PlayerPrefs.GetString("LINES"));
		Assert.Equal("99m", Get<chooseItemBtn>("LineButton").TextCount.text);

		// A target placed with the long rod is past rod 0's range: the cast is cancelled.
		Game.RollingButton(true);
		Until(() => !Angler.isTrowed, 20);
		Game.RollingButton(false);
		// Rod 3 is chosen only for the tap at 40 m, which rod 0 would refuse; rod 0 is then put
		// back before the throw.
		Game.ChooseRod(3);
		Tap(new Vector3(0, 0, 40));
		Game.ChooseRod(0);
		Click("TrowButton");
		Player.Frames(40);
		Assert.False(Angler.isTrow || Angler.isTrowed);
		// The cancelled cast takes no line, so LINES stays 0*99.
		Assert.Equal("0*99", PlayerPrefs.GetString("LINES"));
	}

	[Fact]
	public void Job27_ReelingBringsTheLureBackShowingDistanceAndTurningTheReel()
	{
		StartFishing();
		Cast(new Vector3(0, 0, 14));
		Player.Frames(2);
		Assert.True(Shown("RollerButton"));
		// Thirty frames of reeling should shorten the shown distance by about 2 m (1.8 to 2.2).
		float before = Distance();
		Game.RollingButton(true);
		Player.Frames(30);
		Assert.InRange(Distance(), before - 2.2f, before - 1.8f);
		Assert.True(GameObject.Find("Kolowrotek").GetComponent<Kolowrotek>().Anim.GetCurrentAnimatorStateInfo(0).IsName("rolling"));
		Assert.True(GameObject.Find("wskaznik_rolling").GetComponent<Renderer>().enabled);
		// Reeling on must bring the lure out within 10 s (isTrowed false) and leave it above the
		// water (y > 0). The reel then goes back to its Stand_roller state.
		Assert.True(Until(() => !Angler.isTrowed, 10));
		Game.RollingButton(false);
		Player.Frames(2);
		Assert.False(Shown("RollerButton"));
		Assert.True(LureEnd.y > 0);
		Assert.True(GameObject.Find("Kolowrotek").GetComponent<Kolowrotek>().Anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_roller"));
	}

	/// <summary>
	/// Parses the text after the first ':' of LureDistance with invariant culture, so "x: 12.5m"
	/// gives 12.5. A text with no ':' is parsed whole, because IndexOf gives -1 and Substring then
	/// starts at 0.
	/// </summary>
	static float Distance()
	{
		string text = Text("LureDistance");
		return float.Parse(text.Substring(text.IndexOf(':') + 1).TrimEnd('m'), CultureInfo.InvariantCulture);
	}

	[Fact]
	public void Job28_FloatDipsOnABiteAndAHardPushHooksAFishSizedByLakeAndHook()
	{
		// On lake 2 with RoachSeed, a bite (IsBranie) must come within 30 s, and it turns the
		// float marker red.
		StartFishing(2, RoachSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Until(() => Game.IsBranie, 30));
		Player.Frame();
		Assert.Equal(Color.red, Get<Image>("FloatNavigationFloat").color);
		// A full forward push strikes. Within three frames the fish is hooked as species 5 and the
		// bite flag clears.
		Stick(0, 1);
		Player.Frames(3);
		Assert.True(Angler.isCathFish);
		Assert.Equal(5, Angler.CastFish.FishID);
		// Lake 2's roach weighs 0.1-0.6 kg; hook 0 adds 3% (its strength 0.1 x 0.3).
		Assert.InRange(Angler.CastFish.fish_weight, 0.103f, 0.618f);
		Assert.Equal(Angler.CastFish.fish_weight, Angler.CastFish.FishObject.GetComponent<Fish>().fish_weight);
		Assert.False(Game.IsBranie);
	}

	[Fact]
	public void Job29_TooMuchTensionBrakesThenSnapsTheLineLosingFishHookAndLine()
	{
		PlayerPrefs.SetString("HOOKS", "0*3");
		PlayerPrefs.SetString("LINES", "0*100");
		// The bream hooked on lake 3 is expected to push the tension into the red while reeling.
		StartFishing(3, BreamSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Game.RollingButton(true);
		Assert.True(Until(() => Angler.LineBreak_img.color == Color.red, 20));
		Assert.True(Shown("LineStrengthBar"));
		// While the line is in the red, the strength bar's size equals the LineBreak value, the
		// reeling speed drops to 0 and the rod bends past -10.
		Assert.Equal(Angler.LineBreak.value, Angler.LineStrengthBar.size);
		Assert.Equal(0f, Angler.rolling_speed);
		Assert.True(Game.CurrentRod.Model.GetComponent<Rod>().bowing < -10);
		// Kept in the red, the line snaps within 2 s. The fish object is then gone and the
		// lost-fish text shows.
		Assert.True(Until(() => Game.FishCutOut, 2));
		Game.RollingButton(false);
		Player.Frame();
		Assert.False(Angler.isCathFish);
		Assert.Null(Object.FindObjectOfType<Fish>());
		Assert.Equal(Lang("LOST_FISH"), Text("FishCutOutText"));
		// One hook goes with the fish (3 to 2). The line drops from 100 to 98: one metre for the
		// cast, as in Job26, and one more by the time the line snapped.
		Assert.Equal("0*2", PlayerPrefs.GetString("HOOKS"));
		Assert.Equal("0*98", PlayerPrefs.GetString("LINES"));

		// The next fish, a bream again: lifting the rod (the stick eased back while still forward)
		// pulls the tension up to its pull.
		Player.Seed(BreamSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		// After 1.5 s, 30 frames of full push must keep the tension under half the bar.
		Player.RunSeconds(1.5f);
		Stick(0, 1);
		Player.Frames(30);
		Assert.True(Angler.LineStrengthBar.size < 0.5f);
		// The stick eases from 1 by 0.024 a frame for 40 frames and ends at 1 - 39 × 0.024 =
		// 0.064, so it stays forward the whole time. That easing has to lift the tension past 0.9
		// of the bar.
		for (int i = 0; i < 40; i++)
		{
			Stick(0, 1 - i * 0.024f);
			Player.Frame();
		}
		Stick(0, 0);
		Assert.True(Angler.LineStrengthBar.size > 0.9f);
	}

	[Fact]
	public void Job30_LandedFishShowsNameWeightExperienceAndCoins()
	{
		StartFishing(2, RoachSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.True(Reel());
		Human.CastFishData fish = Angler.CastFish;
		Assert.True(Shown("FishPanel"));
		Assert.Equal(Lang("FISH_5"), Text("FishName"));
		Assert.Equal(Lang("WEIGHT") + " " + fish.fish_weight.ToString("F2") + " kg", Text("FishWeight"));
		// The expected exp is 1 plus (int)(w × 2) twice over: a weight of 0.55 gives 1 + 1 + 1 =
		// 3.
		Assert.Equal(1 + (int)(fish.fish_weight * 2) + (int)(fish.fish_weight * 2 * 1f), fish.exp); // the fish's exp_factor is 1
		Assert.Equal("+" + fish.exp + " " + Lang("EXP_GAINED"), Text("ExpGained"));
		// With this seed the roach is over 0.5 kg. For it the coin text and coin image show, and
		// the joystick is hidden while the panel is up.
		Assert.True(fish.fish_weight > 0.5f);
		Assert.Equal("+" + fish.coins, Text("CoinsGained"));
		Assert.True(Shown("FishCoinsImage"));
		Assert.False(Shown("Joystick"));
	}

	[Fact]
	public void Job31_KeepSavesTotalsRecordsCoinsAndExperienceAndLevelsUp()
	{
		// The scenes are pointed at the server from StartServer. The text of the REGISTER answer
		// before its first '*' is parsed as the user id and saved as USER_ID.
		string server = StartServer("");
		Program.RegisterScenes(server);
		PlayerPrefs.SetInt("USER_ID", int.Parse(Post(server, "LeaderBoard", ("QUERY", "REGISTER")).Split('*')[0]));
		PlayerPrefs.SetInt("EXP", 99);
		StartFishing(2, RoachSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.True(Reel());
		Human.CastFishData fish = Angler.CastFish;
		float weight = fish.fish_weight;
		int exp = fish.exp, coins = fish.coins;
		Click("KeepButton");
		// Keeping adds one fish and its exact weight to the totals. RECORDS gets 5*weight written
		// with invariant culture, so the weight uses a decimal point in any locale.
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_FISH"));
		Assert.Equal(weight, PlayerPrefs.GetFloat("TOTAL_FISH_WEIGHT"));
		Assert.Equal("5*" + weight.ToString(CultureInfo.InvariantCulture), PlayerPrefs.GetString("RECORDS"));
		// Experience 99 + exp passes level 1's 100: level 2, the rest carried, a prize of 3 + 2 gold.
		Assert.Equal(2, PlayerPrefs.GetInt("LEVEL"));
		// For example, with exp 3: 99 + 3 = 102, so the player reaches level 2 and 2 is carried
		// into EXP.
		Assert.Equal(99 + exp - 100, PlayerPrefs.GetInt("EXP"));
		Assert.Equal(Lang("LEVEL_UP"), Text("PanelInfoTitle"));
		Assert.Equal(Lang("LEVEL") + " 2", Text("LevelFooter"));
		Assert.False(Shown("FishPanel"));
		// The gold is checked only after OK is clicked, as 5.
		Click("PanelInfoOkButton");
		Assert.Equal(5, PlayerPrefs.GetInt("GOLD_COINS"));
		Assert.False(Shown("PanelInfoContainer"));
		// The first roach on this server is its record: the record panel and 25 silver.
		Assert.True(Until(() => Shown("FishRecordInfoPanel"), 10));
		// Silver is the fish's coins plus 25 for the record, and the footer shows the same sum.
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal((coins + 25).ToString(), Text("SilverCoinsFooter"));
	}

	[Fact]
	public void Job32_ReleaseGivesExperienceOnly()
	{
		// EXP starts at 10, so the release can be checked as 10 + exp. Totals, silver and records
		// stay at their empty values.
		PlayerPrefs.SetInt("EXP", 10);
		StartFishing(2, RoachSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.True(Reel());
		int exp = Angler.CastFish.exp;
		Click("ReleaseButton");
		Player.Frames(2);
		Assert.Equal(10 + exp, PlayerPrefs.GetInt("EXP"));
		Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_FISH"));
		Assert.Equal(0, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal("", PlayerPrefs.GetString("RECORDS"));
		// The panel closes and the fish object is destroyed, and the joystick and the choose panel
		// come back.
		Assert.False(Shown("FishPanel") || Angler.isGetFish);
		Assert.Null(Object.FindObjectOfType<Fish>());
		Assert.True(Shown("Joystick") && Shown("ChoosePanel"));
	}

	[Fact]
	public void Job33_TheOwnedBoatTakesTheAnglerOutRowingAndStopsToFish()
	{
		// OTHERS entry 3 is the boat (see Job23). Owning it adds a fourth place: item 4, which is
		// place index 5.
		PlayerPrefs.SetString("OTHERS", "0*-1;3*1");
		StartFishing();
		Click("PlaceButton");
		Player.Frames(20);
		Assert.Equal(4, Count("PlaceItem"));
		Click("PlaceItem", 4);
		// The boat sits at (0, 0, 6), and the angler stands on its FishingPoint.
		Boat boat = The<Boat>();
		Assert.Equal(new Vector3(0, 0, 6), boat.transform.position);
		Assert.Equal(boat.FishingPoint.position, Angler.transform.position);
		Assert.Equal(MainGameScript.Place_fisshing.Boat, Game.Place);
		Assert.Equal(5, Game.CurrentPlace);

		// Full stick for 3 s rows the boat: the swimming animation plays, boat speed goes above 1
		// and z passes 8, with the rod hidden while rowing.
		Stick(0, 1);
		Player.RunSeconds(3);
		Assert.True(Angler.IsSwiming);
		Assert.True(Angler.Anims.GetCurrentAnimatorStateInfo(0).IsName("BoatSwim"));
		Assert.True(boat.speed > 1);
		Assert.True(boat.transform.position.z > 8);
		Assert.False(Game.CurrentRod.Model.GetComponent<Rod>().isVisable);
		// When the stick is let go, the boat must slow to speed 0 within 5 s. The rod then shows
		// again and the angler is back at FishingPoint's z.
		Stick(0, 0);
		Assert.True(Until(() => boat.speed == 0, 5));
		Player.Frames(2);
		Assert.False(Angler.IsSwiming);
		Assert.True(Game.CurrentRod.Model.GetComponent<Rod>().isVisable);
		Assert.Equal(boat.FishingPoint.position.z, Angler.transform.position.z, 3);
		// The cast target is 12 m ahead of the boat, not of the shore.
		Cast(boat.transform.position + new Vector3(0, 0, 12));
		Assert.True(Angler.isTrowed);

		// Back to a place on the shore: the boat is gone.
		Game.RollingButton(true);
		Until(() => !Angler.isTrowed, 20);
		Game.RollingButton(false);
		Game.ChoosePlace(0);
		Assert.Null(Object.FindObjectOfType<Boat>());
	}

	[Fact]
	public void Job34_AFishZoneAddsItsSpeciesWhileTheLureIsInside()
	{
		PlayerPrefs.SetString("RODS", "0*-1;2*-1");
		StartFishing(2, CarpSeed);
		// With rod 2 at place 1, the zone list is still empty after 3 s with no cast made.
		Game.ChooseRod(2);
		Game.ChoosePlace(1);
		Player.RunSeconds(3);
		Assert.Empty(Game.FishZoneData);
		// Casting at zone 0's centre adds species 3 after one frame.
		Cast(FishingScene.ZoneCentre[0]);
		Player.Frame();
		Assert.Equal(new[] { 3 }, Game.FishZoneData.Select(f => f.Id));
		Assert.True(Strike());
		// Carp lives only in the zone (1-6 kg there, plus hook 0's 3%).
		Assert.Equal(3, Angler.CastFish.FishID);
		Assert.InRange(Angler.CastFish.fish_weight, 1.03f, 6.18f);
		// Too heavy for line 0: it snaps and the lure comes back out of the zone.
		Assert.False(Reel());
		Player.Frames(2);
		// Two frames after the snap, the zone list is empty again.
		Assert.Empty(Game.FishZoneData);
	}

	[Fact]
	public void Job35_ANewPlayerIsTaughtSixLessonsEachAdvancedByDoingIt()
	{
		// EXP 49 plus the kept roach's exp stays under level 1's 100, as the LEVEL check at the
		// end expects.
		PlayerPrefs.SetInt("EXP", 49);
		// With 0 as the third argument the tutorial script is present, and its first lesson opens
		// as 1 / 6.
		StartFishing(2, RoachSeed, 0);
		TutorialScript tutorial = The<TutorialScript>();
		Assert.True(Shown("LessonContainer"));
		Assert.Equal(Lang("FISHING_LESSON") + " 1 / 6", Text("LessonNumber"));
		Assert.Equal(Lang("LESSON_TITLE_0"), Text("LessonTitle"));
		// Clicking OK on the lesson shows the lesson button and the target marker.
		Click("LessonOkButton");
		Player.Frame();
		Assert.True(Shown("LessonButton") && Shown("LessonTarget"));

		// Lesson 1: walk to the marked spot along the shore (turn right, then forward).
		Stick(0.625f, 0);
		Player.Frames(30);
		Stick(0, 0.5f);
		Assert.True(Until(() => tutorial.current_lesson == 1, 5));
		Stick(0, 0);
		Assert.True(Shown("LessonContainer"));
		Assert.Null(Obj("LessonTarget"));
		Click("LessonOkButton");
		// Turning left for the same 30 frames undoes the earlier right turn before the cast at (4,
		// 0, 12).
		Stick(-0.625f, 0);
		Player.Frames(30);
		Stick(0, 0);
		Cast(new Vector3(4, 0, 12));
		// Each step moves current_lesson on by one: the cast gives 2, the strike 3 and the landing
		// 4. Keeping the fish marks all lessons done with WELL_DONE.
		Assert.Equal(2, tutorial.current_lesson);
		Assert.True(Strike());
		Player.Frame();
		Assert.Equal(3, tutorial.current_lesson);
		Assert.True(Reel());
		Assert.Equal(4, tutorial.current_lesson);
		Click("KeepButton");
		Player.Frames(3);
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL"));
		Assert.True(tutorial.lessons_done);
		Assert.Equal(Lang("WELL_DONE"), Text("LessonNumber"));
	}

	[Fact]
	public void Job36_SharingAFishNeedsASignInWhichIsRefused()
	{
		StartFishing(2, RoachSeed);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.True(Reel());
		// The share click must log the sign-in failure text; nothing else is checked.
		Click("ShareFishButton");
		Assert.Contains("FB login fail", Logs);
	}

	[Fact]
	public void Job37_EndFishingReturnsToTheMenu()
	{
		StartFishing(3);
		// Ending fishing must load level 1 after one frame.
		Click("EndFishingButton");
		Player.Frame();
		Assert.Equal(1, Player.LoadedLevel);
	}

	[Fact]
	public void Job38_LineFloatSplashReelAndRodFollowTheTackle()
	{
		StartFishing(2, RoachSeed);
		// Line points are read through LinePosition: index 0 is at the hand's LinePoint0 and index
		// 8 at the lure end.
		LineRenderer line = Angler.GetComponentInChildren<LineRod>().Line;
		Transform tip = Game.CurrentRod.Model.GetComponent<Rod>().PrzelotkaFirst;
		// Before any cast, the rod tip hangs 1.2 to 1.5 above the lure end.
		Assert.InRange(tip.position.y - LureEnd.y, 1.2f, 1.5f);
		Cast(new Vector3(0, 0, 12));
		Player.Frame();
		Assert.True(GameObject.Find("WaterSplash").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(LureEnd, LinePosition(line, 8));
		Assert.Equal(Angler.transform.Find("RotSplineDown/RotSpline/HandRodPoint/LinePoint0").position, LinePosition(line, 0));
		Przypon rig = The<Przypon>();
		Assert.True(rig.IsVisable);
		Assert.Equal(LureEnd, rig.transform.position);
		// The float sits level with the rig to two decimals until a bite. Within three frames of
		// the bite it drops more than 0.4 below the rig.
		Assert.Equal(rig.transform.position.y, rig.FloatPoint.transform.position.y, 2);
		Until(() => Game.IsBranie, 30);
		Player.Frames(3);
		Assert.True(rig.FloatPoint.transform.position.y < rig.transform.position.y - 0.4f);

		// The test strikes, waits 1.5 s, then reels for 1 s. By then the rig hides, the fish is
		// within 0.3 of line point 8, the rod bends and the angler plays roll.
		Stick(0, 1);
		Player.Frames(3);
		Stick(0, 0);
		Player.RunSeconds(1.5f);
		Game.RollingButton(true);
		Player.RunSeconds(1);
		Assert.False(rig.IsVisable);
		Assert.True(Vector3.Distance(Object.FindObjectOfType<Fish>().transform.position, LinePosition(line, 8)) < 0.3f);
		Assert.True(Game.CurrentRod.Model.GetComponent<Rod>().bowing < 0);
		Assert.True(Angler.Anims.GetCurrentAnimatorStateInfo(0).IsName("roll"));
	}

	/// <summary>
	/// Reads the LineRenderer's private m_Positions array by reflection, so the result depends on
	/// that field's name, and i must fall within the array.
	/// </summary>
	static Vector3 LinePosition(LineRenderer line, int i) =>
		((Vector3[])typeof(LineRenderer).GetField("m_Positions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line))[i];

	[Fact]
	public void Job39_SceneryMovesBouncesHidesOutOfSightAndDragThresholdFollowsDpi()
	{
		StartFishing();
		Transform duck = GameObject.Find("Duck").transform;
		Player.RunSeconds(3);
		// After 3 s the duck is more than 4 m from (10, 0, 20), and its sound must play within 20
		// s.
		Assert.True(Vector3.Distance(duck.position, new Vector3(10, 0, 20)) > 4);
		Assert.True(Until(() => duck.GetComponent<AudioSource>().isPlaying, 20));
		// One moving at random over a round of one point keeps swimming to it.
		GameObject swan = new GameObject("Swan");
		// The swan is built at runtime with a 0.5 s call and a single point. It must call, log no
		// exception and end within 3 m of DuckPoint1.
		swan.AddComponent<AudioSource>().clip = new AudioClip("call", 0.5f);
		MoveObjectSystem swim = swan.AddComponent<MoveObjectSystem>();
		swim.RandomMove = true;
		swim.PointsDst = new[] { GameObject.Find("DuckPoint1").transform };
		Assert.True(Until(() => swan.GetComponent<AudioSource>().isPlaying, 20));
		Player.RunSeconds(1);
		Assert.DoesNotContain(Logs, l => l.Contains("Exception"));
		Assert.True(Vector3.Distance(swan.transform.position, swim.PointsDst[0].position) < 3);
		// low starts at 1 and high at 0, so any buoy height in 0..1 replaces both. Over 30 frames
		// the buoy must dip under 0.2 and rise over 0.8.
		float low = 1, high = 0;
		for (int i = 0; i < 30; i++)
		{
			Player.Frame();
			low = Mathf.Min(low, GameObject.Find("Buoy").transform.position.y);
			high = Mathf.Max(high, GameObject.Find("Buoy").transform.position.y);
		}
		Assert.True(low < 0.2f && high > 0.8f);
		// This is half a centimetre in pixels, at dpi / 2.54 pixels per cm. For example, 160 dpi
		// gives 0.5 × 160 / 2.54 ≈ 31.5, cut to 31.
		Assert.Equal((int)(0.5f * Screen.dpi / 2.54f), The<EventSystem>().pixelDragThreshold);

		// Turning right for 38 frames and waiting 3 s hides the reed tops; another 38 frames to
		// the right and 3 s bring them back.
		Renderer reeds = GameObject.Find("ReedsTop").GetComponent<Renderer>();
		Assert.True(reeds.enabled);
		Stick(1, 0);
		Player.Frames(38);
		Stick(0, 0);
		Player.RunSeconds(3);
		Assert.False(reeds.enabled);
		Stick(1, 0);
		Player.Frames(38);
		Stick(0, 0);
		Player.RunSeconds(3);
		Assert.True(reeds.enabled);
	}
}
