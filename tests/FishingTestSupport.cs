// Tests: the player's moves at a lake (go fishing, tap the water, cast, strike, reel in), shared by
// the fishing tests. Bites are random: each test fixes the seed, and with it when a fish bites.
using System.Linq;
using UnityEngine;

public abstract class FishingTest : GameTest
{
	// Seeds whose first bite comes within seconds of the float settling (bait 0, hook 0, cast 12 m out)
	// and the fish it brings: a 0.53 kg roach at lake 2 (0.79 kg at lake 11), a 2.4 kg bream at lake 3,
	// a carp in lake 2's fish zone (cast there from place 2).
	protected const int RoachSeed = 50, BreamSeed = 15, CarpSeed = 66;

	protected static MainGameScript Game => The<MainGameScript>();
	protected static Human Angler => The<Human>();
	protected static Vector3 LureEnd => GameObject.Find("LinePointEnd").transform.position;
	protected static string Lang(string key) => LanguageManager.Instance.GetText(key);

	// Runs frames until done() holds or that much game time has passed (Until counts real time).
	protected static bool Within(float gameSeconds, System.Func<bool> done) => Player.RunUntil(done, gameSeconds);

	protected static void Stick(float x, float y) => VCtrlsManager.Stick["Joystick"].Feed(new Vector2(x, y));

	// The way a player gets there: the start scene first (it brings the LanguageManager), then the lake.
	protected static void StartFishing(int location = 2, int seed = RoachSeed, int level = 1)
	{
		if (!PlayerPrefs.HasKey("HUMAN")) PlayerPrefs.SetString("HUMAN", "ALEX");
		if (!PlayerPrefs.HasKey("LEVEL")) PlayerPrefs.SetInt("LEVEL", level);
		Player.Seed(seed);
		Load(0);
		Load(location);
		Player.Frames(2);
	}

	protected static void Tap(Vector3 world)
	{
		Player.Tap(Camera.main.WorldToScreenPoint(world));
		Player.Frames(2);
	}

	protected static void Cast(Vector3 water)
	{
		Tap(water);
		Click("TrowButton");
		Until(() => Angler.isTrowed, 5);
		Player.Frame();
	}

	// Waits for a bite and pushes the stick hard during it.
	protected static bool Strike(float maxSeconds = 60)
	{
		if (!Until(() => Game.IsBranie, maxSeconds)) return false;
		Stick(0, 1);
		Player.Frames(3);
		Stick(0, 0);
		return Angler.isCathFish;
	}

	// Reels without pause until the fish is landed or the line snaps; true when landed.
	protected static bool Reel(float maxSeconds = 60)
	{
		Game.RollingButton(true);
		Until(() => Angler.isGetFish || !Angler.isCathFish, maxSeconds);
		Game.RollingButton(false);
		Player.Frames(2);
		return Angler.isGetFish;
	}

	protected static bool Shown(string name) => Obj(name) != null && Obj(name).activeInHierarchy;

	// The component on the shown object of that name (not on a prefab's hidden one).
	protected static T Shown<T>(string name) where T : Component =>
		Player.SceneObjects.First(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)")).GetComponent<T>();

	protected static int Count(string name) => Player.SceneObjects.Count(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"));
}
