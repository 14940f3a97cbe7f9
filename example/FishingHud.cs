// Host: the fishing scenes' screen: footer, joystick, cast and reel buttons, bite navigation, tension
// bar, fish panel, the chosen-gear buttons with their slide-out lists and item prefabs, settings,
// the info panel (level-up, game record), the tutorial's lessons and the scenery's moving things.
using UnityEngine;
using UnityEngine.UI;

public sealed partial class FishingScene
{
	/// <summary>
	/// Fills the canvas that Make creates just before calling it, storing each part in a
	/// MainGameScript field or in one of this class's fields. Make calls Angler only after this,
	/// and Angler copies joystick, trowButton, rollerButton, tensionBar, tension, breakMark,
	/// breakMarkImage, fishPanel and lureDistance into each Human. Building the anglers first would
	/// leave those references null.
	/// </summary>
	void Hud()
	{
		main.DebugText = Build.Text("DebugText", hud);
		GameObject footer = Build.Panel("Footer", hud);
		main.LevelFooter = Build.Text("LevelFooter", footer);
		main.ExpFooter = Build.Text("ExpFooter", footer);
		main.SilverCoinsFooter = Build.Text("SilverCoinsFooter", footer);
		main.GoldCoinsFooter = Build.Text("GoldCoinsFooter", footer);
		// Because a label key is given, Build.Button adds a child Text named
		// EndFishingButtonLabel, translated from the key BACK.
		Build.Button("EndFishingButton", hud, main.EndFishingBtn, "BACK");
		main.NoAdsBtn = Build.Button("NoAdsButton", hud, main.RemoveAds).gameObject;

		// Built inactive and with no listener, because ChangeCameraMode belongs to the
		// CameraButton component, which can only be added once the button's object exists. The two
		// sprites are named for the normal and first-person views.
		Button camera = Build.Button("CameraButton", hud, null, null, false);
		CameraButton cameraButton = camera.gameObject.AddComponent<CameraButton>();
		cameraButton.Images = new[] { Build.Sprite("CameraNormal"), Build.Sprite("CameraFirstPerson") };
		cameraButton.ImageMain = camera.GetComponent<Image>();
		camera.onClick.AddListener(cameraButton.ChangeCameraMode);
		main.CameraButton = camera.gameObject;

		// A RectTransform-only object carrying VCtrlsJoystick. The same object goes to
		// MainGameScript.Joystick and to each Human's Joystic.
		joystick = Build.UI("Joystick", hud);
		joystick.AddComponent<VCtrlsJoystick>();
		trowButton = Build.Button("TrowButton", hud, main.TrowByButton, null, false).gameObject;
		// Held down while reeling (RollingButton true, false on release).
		rollerButton = Build.Button("RollerButton", hud, null, null, false).gameObject;
		lureDistance = Build.Text("LureDistance", hud);

		// The tension bar starts hidden, and its Tension scrollbar starts with size 0, an empty
		// bar.
		tensionBar = Build.UI("LineStrengthBar", hud, false);
		tension = Build.UI("Tension", tensionBar).AddComponent<Scrollbar>();
		tension.size = 0f;
		// The break mark near the top of the bar.
		breakMark = Build.UI("BreakMark", tensionBar).AddComponent<Scrollbar>();
		// Scrollbar values run from 0 to 1, so 0.98 sets the mark at 98 percent of the bar's
		// length.
		breakMark.value = 0.98f;
		breakMarkImage = Build.Image("BreakMarkImage", tensionBar);

		main.SpinNavigationWindow = Build.Panel("SpinNavigation", hud, false);
		main.SpinNavigationWindowFish = Build.Image("SpinNavigationFish", main.SpinNavigationWindow).gameObject;
		main.FloatNavigationWindow = Build.Panel("FloatNavigation", hud, false);
		main.FloatNavigationWindowFloat = Build.Image("FloatNavigationFloat", main.FloatNavigationWindow).gameObject;
		// The bite mark is hidden by disabling its Text component, while the cut-out text below is
		// hidden by deactivating its whole object. Each is shown again by flipping that same
		// switch.
		main.FishTakeText = Build.Text("FishTakeText", hud, "!");
		main.FishTakeText.enabled = false;
		main.FishCutOutText = Build.Text("FishCutOutText", hud).gameObject;
		main.FishCutOutText.SetActive(false);

		// The catch-result panel starts hidden. CoinsGained is a child of the coins image, so
		// hiding that image hides the amount with it.
		fishPanel = Build.Panel("FishPanel", hud, false);
		main.FishName = Build.Text("FishName", fishPanel);
		main.FishWeight = Build.Text("FishWeight", fishPanel);
		main.ExpGained = Build.Text("ExpGained", fishPanel);
		main.FishCoinsImage = Build.Image("FishCoinsImage", fishPanel).gameObject;
		main.CoinsGained = Build.Text("CoinsGained", main.FishCoinsImage);
		Build.Button("KeepButton", fishPanel, main.KeepFish, "KEEP");
		Build.Button("ReleaseButton", fishPanel, main.ReleaseFish, "RELEASE");
		main.ShareFishBtn = Build.Button("ShareFishButton", fishPanel, main.ShareFishOnFacebook).gameObject;

		main.FishRecordInfoPanel = Build.Panel("FishRecordInfoPanel", hud, false);
		// The lambda reads main.FishRecordInfoPanel at click time, so OK closes whichever panel
		// that field holds then.
		Build.Button("FishRecordOkButton", main.FishRecordInfoPanel, () => main.FishRecordInfoPanel.SetActive(false));
		main.AdPanel = Build.Panel("AdPanel", hud, false);
		main.AdPanel.tag = "AdPanel";
	}

	// The chosen-gear buttons; each opens its slide-out list, which MainGameScript hides while casting.
	void ChoosePanel()
	{
		GameObject panel = Build.UI("ChoosePanel", hud);
		main.ChoosePanel = panel;
		choose.Buttons_style = new[] { Build.Sprite("ItemButton"), Build.Sprite("ItemButtonChosen") };
		// Each Slot call gives the current-gear field and the list-button field the same object,
		// and returns the list panel through the out argument. For rods, that is an inactive
		// RodsPanel with an empty DragedRod child, opened by RodButton through ShowPanel.
		choose.CurrentRod_BTN = choose.Rods_BTN = Slot("RodButton", panel, "RodsPanel", "DragedRod", out choose.Rods_PANEL);
		choose.CurrentLine_BTN = choose.Lines_BTN = Slot("LineButton", panel, "LinesPanel", "DragedLine", out choose.Lines_PANEL);
		choose.CurrentHook_BTN = choose.Hooks_BTN = Slot("HookButton", panel, "HooksPanel", "DragedHook", out choose.Hooks_PANEL);
		choose.CurrentFloat_BTN = choose.Floats_BTN = Slot("FloatButton", panel, "FloatsPanel", "DragedFloat", out choose.Floats_PANEL);
		choose.CurrentLure_BTN = choose.Lures_BTN = Slot("LureButton", panel, "LuresPanel", "DragedLure", out choose.Lures_PANEL);
		choose.CurrentLocation_BTN = choose.Locations_BTN = Slot("PlaceButton", panel, "LocationsPanel", "DragedLocations", out choose.Locations_PANEL);

		// The settings panel is sized like the Slot panels, with sizeDelta (0, 120), and starts
		// hidden like them.
		GameObject settings = choose.Settings_PANEL = Build.Panel("SettingsPanel", panel, false);
		settings.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 120);
		choose.Settings_BTN = Build.Button("SettingsButton", panel, () => choose.ShowPanel(settings), "SETTINGS").gameObject;
		ToggleGroup group = settings.AddComponent<ToggleGroup>();
		string[] levels = { "LOW", "MEDIUM", "HIGH" };
		choose.Toggle_gfx = new Toggle[3];
		// The three toggles share one ToggleGroup, so turning one on turns the others off. The
		// listener acts only on turning on, so the toggle switched off by the group calls nothing.
		// Toggle_gfx[0] is LOW, [1] MEDIUM and [2] HIGH.
		for (int i = 0; i < 3; i++)
		{
			// level is copied on each pass because a lambda capturing i would see 3 after the loop
			// and index past the end of levels.
			string level = levels[i];
			Toggle t = choose.Toggle_gfx[i] = Build.UI("Gfx" + level, settings).AddComponent<Toggle>();
			t.group = group;
			t.onValueChanged.AddListener(on => { if (on) choose.SetGraphics(level); });
		}

		// The item prefabs sit under the inactive Prefabs holder, so they stay out of play until
		// copied with Instantiate.
		choose.RodItemPrefab = Item("RodItem");
		choose.LineItemPrefab = Item("LineItem");
		choose.HookItemPrefab = Item("HookItem");
		choose.FloatItemPrefab = Item("FloatItem");
		choose.LureItemPrefab = Item("LureItem");
		choose.LocationItemPrefab = Item("PlaceItem");
	}

	GameObject Slot(string button, GameObject parent, string panelName, string listName, out GameObject panel)
	{
		// The out parameter is copied into list because a lambda cannot capture an out parameter;
		// the slot button's click then opens this panel.
		GameObject list = panel = Build.Panel(panelName, parent, false);
		panel.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 120);
		Build.UI(listName, panel);
		GameObject go = Build.Button(button, parent, () => choose.ShowPanel(list)).gameObject;
		// The slot button gets the same icon and count/size parts as the list items, so it can
		// show the chosen gear the same way a list item does.
		ItemParts(go);
		return go;
	}

	/// <summary>
	/// Shared by the slot buttons and the item prefabs: adds chooseItemBtn to go and gives it an
	/// Icon Image plus Count and Size Texts as children.
	/// </summary>
	static void ItemParts(GameObject go)
	{
		chooseItemBtn item = go.AddComponent<chooseItemBtn>();
		item.Icon = Build.Image("Icon", go);
		item.TextCount = Build.Text("Count", go);
		item.TextSize = Build.Text("Size", go);
	}

	// A list item prefab: Button, Image and chooseItemBtn with its icon and count/size texts.
	GameObject Item(string name)
	{
		GameObject go = Build.Button(name, prefabs).gameObject;
		ItemParts(go);
		return go;
	}

	void Panels()
	{
		GameObject info = Build.UI("PanelInfo", hud);
		PanelInfo panel = info.AddComponent<PanelInfo>();
		// PanelInfo's own object carries the coins sound, a one-second clip.
		info.AddComponent<AudioSource>().clip = new AudioClip("coins", 1f);
		panel.Container = Build.Panel("PanelInfoContainer", info, false);
		panel.Title = Build.Text("PanelInfoTitle", panel.Container);
		panel.Description = Build.Text("PanelInfoDescription", panel.Container);
		// OkBtn runs while the container is still active; the container is hidden only after OkBtn
		// returns.
		Build.Button("PanelInfoOkButton", panel.Container, () => { panel.OkBtn(); panel.Container.SetActive(false); });
	}

	// Six lessons; the first one's target stands a few steps along the shore.
	void Tutorial()
	{
		GameObject go = Build.UI("Tutorial", hud);
		TutorialScript tutorial = go.AddComponent<TutorialScript>();
		// The lessons start hidden. LessonButton shows them, and LessonOkButton hides them again.
		GameObject lessons = tutorial.LessonContainer = Build.Panel("LessonContainer", go, false);
		tutorial.Title_Lesson = Build.Text("LessonNumber", lessons);
		tutorial.Title = Build.Text("LessonTitle", lessons);
		tutorial.Description = Build.Text("LessonDescription", lessons);
		tutorial.ImageShowWindow = Build.Image("LessonImage", lessons);
		tutorial.ImageIndex = Build.Text("LessonImageIndex", lessons);
		tutorial.SlideSpeed = 2f;
		Build.Button("LessonOkButton", lessons, () => lessons.SetActive(false));
		tutorial.LessonButton = Build.Button("LessonButton", go, () => lessons.SetActive(true)).gameObject;
		tutorial.Lessons = new TutorialScript.Lesson[6];
		for (int i = 0; i < 6; i++)
			tutorial.Lessons[i] = new TutorialScript.Lesson { Images = new[] { Build.Sprite("Lesson" + i + "a"), Build.Sprite("Lesson" + i + "b") } };
		// At z = -2, below ShoreZ (2), the target stands on the shore, 6 units along x from Place1
		// at (0, 1, -2). It starts inactive.
		GameObject target = Thing("LessonTarget", new Vector3(6, 1, -2));
		target.SetActive(false);
		tutorial.Lessons[0].TargetObject = target;
	}

	// A duck swimming its round, a bobbing buoy and reeds shown only while in sight.
	void Scenery()
	{
		// The duck starts at y = 0, the water's surface, on the same spot as DuckPoint1. Its three
		// waypoints are root-level Transforms, listed in order.
		GameObject duck = Thing("Duck", new Vector3(10, 0, 20));
		duck.AddComponent<AudioSource>().clip = new AudioClip("quack", 0.5f);
		MoveObjectSystem swim = duck.AddComponent<MoveObjectSystem>();
		swim.PointsDst = new[] { Point("DuckPoint1", new Vector3(10, 0, 20)), Point("DuckPoint2", new Vector3(20, 0, 28)), Point("DuckPoint3", new Vector3(4, 0, 30)) };
		swim.Speed = 2f;
		swim.RotateSpeed = 3f;
		Thing("Buoy", new Vector3(5, 0, 15)).AddComponent<PingPongObj>();
		GameObject reeds = Thing("Reeds", new Vector3(-8, 0, 4));
		Thing("ReedsTop", new Vector3(-8, 1.5f, 4), reeds);
		// Thing gives the reeds a MeshRenderer, which FishingContacts needs: it reads each
		// VisableObject's Renderer to choose between OnBecameVisible and OnBecameInvisible. At z =
		// 4, past ShoreZ, the reeds stand on the water side.
		reeds.AddComponent<VisableObject>();
	}
}
