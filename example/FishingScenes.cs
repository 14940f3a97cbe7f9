// Host: the fishing scenes, built in code as their Unity scenes hold them: 2 and 3 (the two lakes of
// the menu's location cards) and 11 (the tournament lake, with TournamentScene). Each holds the Store,
// the two anglers (Alex and Marietta; MainGameScript shows the chosen one), the tackle, the camera and
// joystick, the HUD with the slide-out gear lists, the lake's data (places, boat spawns, fish, a fish
// zone), tutorial, scenery, the prefabs the scripts instantiate, and the multiplayer objects.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Program
{
	static partial void RegisterFishingScenes(string serverBase)
	{
		foreach (int location in new[] { 2, 3, 11 })
		{
			int l = location;
			Build.Scene(l, () => new FishingScene(l).Make());
		}
	}
}

public sealed partial class FishingScene
{
	// Water is everything beyond this line (z); the anglers stand on the shore in front of it.
	public const float ShoreZ = 2f;

	// Each lake's fish (Id, weights) and its fish zone's extra species (Ids as in GameData). Lake 2
	// (for beginners): perch, roach, bream, tench, small pike; carp in the zone. Lake 3 (the river): pike,
	// zander, bream, roach; catfish and carp in the zone. Lake 11 (tournaments): perch, roach, bream,
	// carp, tench; pike in the zone.
	static readonly int[][] LakeFish = { new[] { 1, 5, 4, 7, 0 }, new[] { 0, 2, 4, 5 }, new[] { 1, 5, 4, 3, 7 } };
	static readonly Vector2[][] LakeWeights = {
		new[] { new Vector2(0.1f, 0.8f), new Vector2(0.1f, 0.6f), new Vector2(0.5f, 2.5f), new Vector2(0.3f, 1.5f), new Vector2(0.5f, 3f) },
		new[] { new Vector2(1f, 7f), new Vector2(0.5f, 5f), new Vector2(0.8f, 4f), new Vector2(0.2f, 1.1f) },
		new[] { new Vector2(0.1f, 1.2f), new Vector2(0.1f, 0.9f), new Vector2(0.5f, 3f), new Vector2(1f, 5f), new Vector2(0.3f, 2f) } };
	static readonly int[][] ZoneFish = { new[] { 3 }, new[] { 6, 3 }, new[] { 0 } };
	static readonly Vector2[][] ZoneWeights = { new[] { new Vector2(1f, 6f) }, new[] { new Vector2(5f, 25f), new Vector2(2f, 10f) }, new[] { new Vector2(1f, 5f) } };
	public static readonly Vector3[] ZoneCentre = { new Vector3(12, 0, 25), new Vector3(-12, 0, 25), new Vector3(0, 0, 30) };

	readonly int location, lake;
	GameObject prefabs, hud, lineEnd, destPoint, joystick, przypon;
	Store store;
	MainGameScript main;
	ChoosePanelControl choose;
	// The HUD parts both anglers point at.
	GameObject rollerButton, tensionBar, fishPanel, trowButton;
	Scrollbar tension, breakMark;
	Image breakMarkImage;
	Text lureDistance;

	public FishingScene(int location)
	{
		this.location = location;
		lake = location == 2 ? 0 : location == 3 ? 1 : 2;
	}

	public void Make()
	{
		prefabs = Build.Prefabs();
		store = GameData.AddStore(Build.Obj("Store"), prefabs);
		// MainGameScript and ChoosePanelControl on one object, made first so their Start runs first
		// (SetHumanType shows the chosen angler before the gear is loaded into it).
		GameObject game = Build.Obj("MainGame");
		main = game.AddComponent<MainGameScript>();
		choose = game.AddComponent<ChoosePanelControl>();

		Build.Analytics(location == 11 ? "Tournament" : "Location " + location);
		GameObject events = Build.Obj("EventSystem");
		events.AddComponent<EventSystem>();
		events.AddComponent<PhysicalDragThreshold>();

		World();
		hud = Build.UI("Canvas");
		Hud();
		GameObject alex = Angler("Alex", new Vector3(0, 1, -2));
		GameObject marietta = Angler("Marietta", new Vector3(0, 1, -2));
		Camera(alex);
		MainGame(alex, marietta);
		ChoosePanel();
		Panels();
		Tutorial();
		Scenery();
		Multiplayer();
		if (location == 11) Tournament();
		Build.Obj("Contacts").AddComponent<FishingContacts>();
	}

	static Transform Point(string name, Vector3 position, GameObject parent = null, string tag = null)
	{
		GameObject go = Build.Obj(name, parent);
		go.transform.position = position;
		if (tag != null) go.tag = tag;
		return go.transform;
	}

	static GameObject Thing(string name, Vector3 position, GameObject parent = null)
	{
		Transform t = Point(name, position, parent);
		t.gameObject.AddComponent<MeshRenderer>();
		return t.gameObject;
	}

	// The lake: water, shore, places to fish from, boat spawns, the tackle's loose parts, a fish zone.
	void World()
	{
		GameObject water = Thing("Water", Vector3.zero);
		water.tag = "Water";
		water.AddComponent<Water>();
		water.AddComponent<BoxCollider>();
		GameObject terrain = Thing("Terrain", new Vector3(0, 0, -20));
		terrain.tag = "Terrain";
		terrain.AddComponent<BoxCollider>();

		LocationSetting setting = Build.Obj("LocationSetting").AddComponent<LocationSetting>();
		setting.PlacePoint = new[] { Point("Place1", new Vector3(0, 1, -2)), Point("Place2", new Vector3(15, 1, -2)), Point("Place3", new Vector3(-15, 1, -2)) };
		setting.LocationsIcon = new[] { Build.Sprite("Place1"), Build.Sprite("Place2"), Build.Sprite("Place3") };
		setting.BoatPoint = Point("BoatSpawn1", new Vector3(0, 0, 6), null, "BoatSpawn");
		Point("BoatSpawn2", new Vector3(8, 0, 6), null, "BoatSpawn");

		lineEnd = Thing("LinePointEnd", new Vector3(0, 2, 0));
		lineEnd.AddComponent<BoxCollider>();
		GameObject splash = Build.Obj("WaterSplash", lineEnd);
		splash.AddComponent<ParticleSystem>();
		lineEnd.AddComponent<LurePoint>().WaterSplash = splash;

		destPoint = Thing("DestPointTrow", new Vector3(0, -1.8f, 12));
		destPoint.AddComponent<BoxCollider>();
		destPoint.AddComponent<TrowPointer>();
		Thing("wskaznik_rolling", new Vector3(0, 0.05f, 0)).GetComponent<Renderer>().enabled = false;

		przypon = Build.Obj("LurePrzypon");
		Przypon p = przypon.AddComponent<Przypon>();
		p.BaltPlane = Thing("BaltPlane", Vector3.zero, przypon);
		p.FloatPoint = Build.Obj("FloatPoint", przypon);

		GameObject zone = Build.Obj("FishZone");
		zone.transform.position = ZoneCentre[lake];
		FishZone fz = zone.AddComponent<FishZone>();
		fz.Radius = 8f;
		fz.Fishes = Fishes(ZoneFish[lake], ZoneWeights[lake]);
	}

	static MainGameScript.FishesData[] Fishes(int[] ids, Vector2[] weights)
	{
		var data = new MainGameScript.FishesData[ids.Length];
		for (int i = 0; i < ids.Length; i++) data[i] = new MainGameScript.FishesData { Id = ids[i], Weights = weights[i] };
		return data;
	}

	// One angler: body with Human, its spine, head and hands, the rod hand and the line's points.
	GameObject Angler(string name, Vector3 at)
	{
		GameObject body = Build.Obj(name);
		body.transform.position = at;
		body.AddComponent<CharacterController>();
		Human human = body.AddComponent<Human>();
		human.Anims = body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		Thing("objdefault", at + Vector3.up * 1.8f, body);
		GameObject view = Build.Obj("ViewCameraPoint", body);
		view.transform.localPosition = new Vector3(0, 1.7f, 0.5f);
		human.RotSplineDown = Build.Obj("RotSplineDown", body).transform;
		human.RotSpline = Build.Obj("RotSpline", human.RotSplineDown.gameObject).transform;
		human.RotHead = Build.Obj("RotHead", human.RotSpline.gameObject).transform;
		human.LeftHand = Build.Obj("LeftHand", human.RotSpline.gameObject).transform;
		human.LeftHand.localPosition = new Vector3(-0.3f, 1.2f, 0.4f);
		// The rod hand holds the rod forward, 40 degrees above level.
		human.handRodPoint = Build.Obj("HandRodPoint", human.RotSpline.gameObject).transform;
		human.handRodPoint.localPosition = new Vector3(0.3f, 1.3f, 0.3f);
		human.handRodPoint.localEulerAngles = new Vector3(50, 0, 0);
		human.TrowDestinationpoint = destPoint.transform;
		human.Joystic = joystick;
		human.RollerButton = rollerButton;
		human.LineStrenghtBarObject = tensionBar;
		human.LineStrengthBar = tension;
		human.LineBreak = breakMark;
		human.LineBreak_img = breakMarkImage;
		human.FishPanel = fishPanel;
		human.TrowButton = trowButton;
		human.LureDistanceText = lureDistance;
		string[] clips = { "walk", "stand", "reel", "reel_fish", "strike", "cast" };
		human.Sounds = new AudioClip[clips.Length];
		for (int i = 0; i < clips.Length; i++) human.Sounds[i] = new AudioClip(clips[i], 1f);

		// The line: eight points along the rod in the hand, the ninth is the lure end.
		GameObject line = Build.Obj("Line", body);
		LineRod lineRod = line.AddComponent<LineRod>();
		lineRod.Line = line.AddComponent<LineRenderer>();
		lineRod.LinePoints = new Transform[9];
		for (int i = 0; i < 8; i++)
		{
			lineRod.LinePoints[i] = Build.Obj("LinePoint" + i, human.handRodPoint.gameObject).transform;
			lineRod.LinePoints[i].localPosition = new Vector3(0, 2.5f * i / 7f, 0);
		}
		lineRod.LinePoints[8] = lineEnd.transform;
		return body;
	}

	void Camera(GameObject alex)
	{
		GameObject cam = Build.Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 7, -12);
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>().target = alex.transform.Find("ViewCameraPoint");
		cam.AddComponent<SmoothLookAt>().target = lineEnd.transform;
		cam.GetComponent<SmoothLookAt>().enabled = false;
	}

	void MainGame(GameObject alex, GameObject marietta)
	{
		main.Humans = new[] { alex, marietta };
		main.Joystick = joystick;
		main.LurePrzypon = przypon;
		main.FishData = Fishes(LakeFish[lake], LakeWeights[lake]);
		main.FishZoneData = new MainGameScript.FishesData[0];
	}
}
