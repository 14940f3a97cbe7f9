// Host: scene 1 (menu) as the Unity scene holds it: EquipmentAndStore with its header texts, the
// store and equipment lists and their item-button prefabs, the buy panels, the item view, the
// fish-records view, the daily prize, the name change and the coins panel; the location cards
// (2 free, 3 with a licence); the tournament panel; the special items; the drag threshold.
// Buttons carry what their inspector onClick would call; the tab buttons switch the views.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuScene
{
	/// <summary>
	/// The order fixes which tab field each button lands in below: index 0 is rods, 1 lines, 2
	/// lures, 3 floats, 4 hooks and 5 others. Each string is also the argument handed to
	/// ShowStoreItem and ShowEquipmentItem, and the suffix of the tab button names.
	/// </summary>
	static readonly string[] Kinds = { "RODS", "LINES", "LURES", "FLOATS", "HOOKS", "OTHERS" };

	public static void Create()
	{
		GameObject prefabs = Build.Prefabs();
		// The Store is built on its own root object before the canvas exists, and its item models
		// go under the same prefab holder as the menu's button prefabs; the menu reaches it
		// through StoreScript.
		Store store = GameData.AddStore(new GameObject("Store"), prefabs);
		GameObject canvas = Build.UI("Canvas");
		Build.Analytics("Menu Scene");
		Build.Sound("CashOutSound");
		new GameObject("EventSystem").AddComponent<EventSystem>();
		new GameObject("PhysicalDragThreshold").AddComponent<PhysicalDragThreshold>();

		var menu = new GameObject("EquipmentAndStore").AddComponent<EquipmentAndStore>();
		menu.StoreScript = store.gameObject;
		menu.IABDebugTxt = Build.Text("IABDebugTxt", canvas);
		// Index 0 is the angler built as "Alex" and index 1 the one built as "Marietta"; each
		// carries an "objdefault" child with a MeshRenderer.
		menu.Human_type = new[] { Angler("Alex"), Angler("Marietta") };

		// Header: name, stats, coins, rank and award.
		GameObject header = Build.UI("Header", canvas);
		menu.PlayerNameTxt = Build.Text("PlayerNameTxt", header);
		menu.ChangeNameInput = Build.Input("ChangeNameInput", header);
		// The trailing false, as with the hidden views below, leaves this button inactive when the
		// scene starts.
		menu.ChangeNameBtn = Build.Button("ChangeNameBtn", header, menu.ChangeName, null, false).gameObject;
		menu.LevelTxt = Build.Text("LevelTxt", header);
		menu.ExpTxt = Build.Text("ExpTxt", header);
		menu.FishTxt = Build.Text("FishTxt", header);
		menu.FishWeightTxt = Build.Text("FishWeightTxt", header);
		menu.PointsTxt = Build.Text("PointsTxt", header);
		menu.FishRecordsTxt = Build.Text("FishRecordsTxt", header);
		menu.SilverCoinsTxt = Build.Text("SilverCoinsTxt", header);
		menu.GoldCoinsTxt = Build.Text("GoldCoinsTxt", header);
		menu.lederboard_rank = Build.Text("LeaderboardRankTxt", header);
		menu.AwardImg = Build.Image("AwardImg", header);
		// The award image starts disabled; AwardSprites below holds the three images it can show.
		menu.AwardImg.enabled = false;
		menu.AwardSprites = new[] { Build.Sprite("Award_1"), Build.Sprite("Award_2"), Build.Sprite("Award_3") };

		// Views and the tab buttons that switch them; the locations view is open first.
		menu.StoreViewContainer = Build.UI("StoreViewContainer", canvas, false);
		menu.LocationViewContainer = Build.UI("LocationViewContainer", canvas);
		menu.TournamentsViewContainer = Build.UI("TournamentsViewContainer", canvas, false);
		menu.FishViewContainer = Build.UI("FishViewContainer", canvas, false);
		GameObject[] views = { menu.StoreViewContainer, menu.LocationViewContainer, menu.TournamentsViewContainer, menu.FishViewContainer };
		// The lambda activates only the view passed in and deactivates the other three. For
		// example, open(StoreViewContainer) leaves the store view active and the location,
		// tournament and fish views inactive.
		System.Action<GameObject> open = view => { foreach (GameObject v in views) v.SetActive(v == view); };
		menu.StoreEquipmentBtn = Build.Button("StoreEquipmentBtn", canvas, () => open(menu.StoreViewContainer), "STORE").GetComponent<Image>();
		menu.LocationBtn = Build.Button("LocationBtn", canvas, () => open(menu.LocationViewContainer), "LOCATIONS").GetComponent<Image>();
		menu.TournamentsBtn = Build.Button("TournamentsBtn", canvas, () => open(menu.TournamentsViewContainer), "TOURNAMENTS").GetComponent<Image>();
		// The fish view is activated first, and ShowOwnFish runs after it in the same click.
		menu.ButtonFishRecords = Build.Button("FishRecordsBtn", canvas, () => { open(menu.FishViewContainer); menu.ShowOwnFish(); });
		// ButtonFishRecords keeps the Button itself, while FishRecordsBtn keeps its Image, like
		// the other tab fields.
		menu.FishRecordsBtn = menu.ButtonFishRecords.GetComponent<Image>();
		Build.Button("BackBtn", canvas, menu.BackBtn, "BACK");
		Build.Button("LeaderBoardBtn", canvas, menu.LoadLeaderBoardScene, "LEADERBOARD");

		// Store and equipment lists, with a tab button per kind of item.
		GameObject storeView = menu.StoreViewContainer;
		Build.Label("StoreTitle", storeView, "STORE");
		Build.Label("EquipmentTitle", storeView, "EQUIPMENT");
		var storeTabs = new Image[6];
		var equipTabs = new Image[6];
		for (int i = 0; i < 6; i++)
		{
			// The kind is copied into a variable declared inside the loop body, so each lambda
			// keeps its own string. Capturing i instead would make every button read i after the
			// loop ended (6), which is past the end of Kinds.
			string kind = Kinds[i];
			storeTabs[i] = Build.Button("Store" + kind, storeView, () => menu.ShowStoreItem(kind)).GetComponent<Image>();
			equipTabs[i] = Build.Button("Equip" + kind, storeView, () => menu.ShowEquipmentItem(kind)).GetComponent<Image>();
		}
		// Tabs are handed out by Kinds index, so reordering Kinds reassigns which button each
		// field holds.
		menu.StoreRodsBtn = storeTabs[0]; menu.StoreLinesBtn = storeTabs[1]; menu.StoreLuresBtn = storeTabs[2];
		menu.StoreFloatsBtn = storeTabs[3]; menu.StoreHooksBtn = storeTabs[4]; menu.StoreOthersBtn = storeTabs[5];
		menu.EquipRodsBtn = equipTabs[0]; menu.EquipLinesBtn = equipTabs[1]; menu.EquipLuresBtn = equipTabs[2];
		menu.EquipFloatsBtn = equipTabs[3]; menu.EquipHooksBtn = equipTabs[4]; menu.EquipOthersBtn = equipTabs[5];
		menu.StoreContainer = Build.UI("StoreContainer", storeView);
		menu.EquipmentContainer = Build.UI("EquipmentContainer", storeView);

		// The item buttons are built under the inactive prefab holder, not on the canvas, so none
		// of them shows in the scene.
		menu.RodItemBtn = ItemButton("RodItemBtn", prefabs);
		menu.LineItemBtn = ItemButton("LineItemBtn", prefabs);
		menu.LureItemBtn = ItemButton("LureItemBtn", prefabs);
		menu.FloatItemBtn = ItemButton("FloatItemBtn", prefabs);
		menu.HookItemBtn = ItemButton("HookItemBtn", prefabs);
		menu.OtherItemBtn = ItemButton("OtherItemBtn", prefabs);
		menu.UseOtherItemBtn = ItemButton("UseOtherItemBtn", prefabs);
		menu.UnlockItemBtn = Build.Button("UnlockItemBtn", prefabs).gameObject;
		menu.EmptyItemBtn = Build.Button("EmptyItemBtn", prefabs).gameObject;
		menu.NewsIconObject = Build.Image("NewItemIcon", prefabs).gameObject;

		// Coins panel (purchases and the debug buttons) and the way to it.
		GameObject coins = Build.Panel("PanelCoins", canvas, false);
		// A foreach variable is fresh on each pass, so each Buy button passes its own product id
		// to PaymentsBuy.
		foreach (string sku in new[] { "silver_coins_100", "gold_coins_10", "no_ads" })
			Build.Button("Buy_" + sku, coins, () => menu.PaymentsBuy(sku), "BUY");
		Build.Button("DevTestBtn", coins, menu.DevTest);
		Build.Button("NoAdsDebugBtn", coins, menu.NoAdsDebugBtn);
		Build.Button("ShowAdsBtn", coins, menu.ShowAdsPelnyEkran);
		Build.Button("CloseCoinsBtn", coins, () => coins.SetActive(false));
		// This canvas button and the coins panel's Buy_no_ads button make the same
		// PaymentsBuy("no_ads") call.
		menu.NoAdsBtn = Build.Button("NoAdsBtn", canvas, () => menu.PaymentsBuy("no_ads")).gameObject;
		// The coins panel is opened from three places: this header button, the MoreCoins button in
		// the buy error panel, and the tournament panel through PanelCoins. Only CloseCoinsBtn
		// hides it.
		Build.Button("CoinsBtn", header, () => coins.SetActive(true));

		// FishView must run after FishViewContainer is set above, and BuyPanel and Tournament need
		// the coins panel built first.
		BuyPanel(menu, canvas, coins);
		PlacePanel(menu, canvas);
		ItemView(menu, canvas);
		FishView(menu);

		menu.DailyPrizePanel = Build.Panel("DailyPrizePanel", canvas, false);
		menu.DailyPrizeName = Build.Text("DailyPrizeName", menu.DailyPrizePanel);
		Build.Button("DailyPrizeCollectBtn", menu.DailyPrizePanel, menu.DailyPrizeCollect);
		menu.ADPanel = Build.Panel("ADPanel", canvas, false);
		// The leaderboard scene gives its ad panel the same tag.
		menu.ADPanel.tag = "AdPanel";

		// The arguments are id, name, level required, silver price and gold price. Lake (id 2)
		// asks for level 0 and no coins, while River (id 3) asks for level 2 and 150 silver or 5
		// gold.
		Location(menu.LocationViewContainer, 2, "Lake", 0, 0, 0);
		Location(menu.LocationViewContainer, 3, "River", 2, 150, 5);
		// The tournament component goes on the tab container itself, not on a child.
		Tournament(menu.TournamentsViewContainer, canvas, coins);
		Specials(canvas, prefabs);
	}

	// An angler in the menu; the cloth is worn by its "objdefault" part.
	static GameObject Angler(string name)
	{
		GameObject go = Build.Obj(name);
		Build.Obj("objdefault", go).AddComponent<MeshRenderer>();
		return go;
	}

	// A list button prefab: icon, count and size texts.
	static GameObject ItemButton(string name, GameObject prefabs)
	{
		// chooseItemBtn is added to the button's own object, and its icon and two texts are
		// children of it.
		GameObject go = Build.Button(name, prefabs).gameObject;
		var item = go.AddComponent<chooseItemBtn>();
		item.Icon = Build.Image("Icon", go);
		item.TextCount = Build.Text("TextCount", go);
		item.TextSize = Build.Text("TextSize", go);
		return go;
	}

	static void BuyPanel(EquipmentAndStore menu, GameObject canvas, GameObject coins)
	{
		GameObject panel = Build.Panel("ItemBuyPanel", canvas, false);
		var buy = panel.AddComponent<StoreBuyPanel>();
		buy.ItemImage = Build.Image("ItemImage", panel);
		buy.NameItem = Build.Text("NameItem", panel);
		buy.Description = Build.Text("Description", panel);
		buy.SilverCost = Build.Text("SilverCost", panel);
		buy.GoldCost = Build.Text("GoldCost", panel);
		buy.LevelRequired = Build.Text("LevelRequired", panel);
		// Only the silver buy button is kept in a field; the gold one is reachable only through
		// its click.
		buy.SilverCoinBuyBtn = Build.Button("SilverCoinBuyBtn", panel, buy.BuySilver, "BUY").gameObject;
		Build.Button("GoldCoinBuyBtn", panel, buy.BuyGold, "BUY");
		Build.Button("CloseBuyBtn", panel, () => panel.SetActive(false));
		// The error panel is nested in the buy panel and starts hidden, and the MoreCoins button
		// inside it opens the coins panel.
		buy.PanelError = Build.Panel("BuyPanelError", panel, false);
		buy.ErrorText = Build.Text("BuyErrorText", buy.PanelError);
		menu.MoreCoinsBtnBtn = Build.Button("MoreCoinsBtn", buy.PanelError, () => coins.SetActive(true), null, false).gameObject;
		menu.ItemBuyPanel = panel;
	}

	static void PlacePanel(EquipmentAndStore menu, GameObject canvas)
	{
		GameObject panel = Build.Panel("PlaceEquipBuyPanel", canvas, false);
		var place = panel.AddComponent<AddPlaceEquip>();
		// These licence-slot prices are fixed here for every scene load: 50 silver or 1 gold.
		place.SilverCostValue = 50;
		place.GoldCostValue = 1;
		place.SilverCost = Build.Text("PlaceSilverCost", panel);
		place.GoldCost = Build.Text("PlaceGoldCost", panel);
		Build.Button("PlaceSilverBuyBtn", panel, place.BuySilver, "BUY");
		Build.Button("PlaceGoldBuyBtn", panel, place.BuyGold, "BUY");
		Build.Button("ClosePlaceBtn", panel, () => panel.SetActive(false));
		place.PanelError = Build.Panel("PlacePanelError", panel, false);
		place.ErrorText = Build.Text("PlaceErrorText", place.PanelError);
		menu.PlaceEquipBuyPanel = panel;
	}

	static void ItemView(EquipmentAndStore menu, GameObject canvas)
	{
		GameObject panel = Build.Panel("EquipViewItemPanel", canvas, false);
		var view = panel.AddComponent<EquipItemView>();
		view.ItemImage = Build.Image("ViewItemImage", panel);
		view.NameItem = Build.Text("ViewNameItem", panel);
		view.Description = Build.Text("ViewDescription", panel);
		// RemoveBtn and UseBtn are stored so the view can reach them, and each calls its own
		// method on the same EquipItemView.
		view.RemoveBtn = Build.Button("RemoveBtn", panel, view.RemoveItem).gameObject;
		view.UseBtn = Build.Button("UseBtn", panel, view.UseOthersItem).gameObject;
		Build.Button("CloseViewBtn", panel, () => panel.SetActive(false));
		menu.EquipViewItemPanel = panel;
	}

	static void FishView(EquipmentAndStore menu)
	{
		GameObject view = menu.FishViewContainer;
		menu.FishViewPoint = Build.Obj("FishViewPoint", view).transform;
		menu.FishViewName = Build.Text("FishViewName", view);
		menu.FishViewWeight = Build.Text("FishViewWeight", view);
		menu.FishGamerecord = Build.Text("FishGamerecord", view);
		menu.FishCountText = Build.Text("FishCountText", view);
		menu.NextFishBtn = Build.Button("NextFishBtn", view, menu.NextFishView).gameObject;
	}

	// A location card: Start when unlocked, else the licence panel with its prices.
	static void Location(GameObject parent, int id, string name, int level, int silver, int gold)
	{
		// Unlike the menu's popup panels, a location card is built without the false flag, so it
		// is visible whenever the locations view is.
		GameObject card = Build.Panel("Location" + id, parent);
		var loc = card.AddComponent<LocationView>();
		loc.location_ID = id;
		loc.Name = name;
		loc.Description_en = name;
		loc.LanguageKeyDescription = "LOCATION_DESC_" + id;
		loc.Level_req = level;
		loc.Licence_cost_silver = silver;
		loc.Licence_cost_gold = gold;
		loc.Name_text = Build.Text("LocationName", card);
		loc.Description_text = Build.Text("LocationDescription", card);
		loc.StartBtn = Build.Button("StartBtn", card, loc.ChooseLocationBtn, "START").gameObject;
		loc.UnlockPanel = Build.UI("UnlockPanel", card);
		loc.PriceSilver_text = Build.Text("PriceSilverTxt", loc.UnlockPanel);
		loc.PriceGold_text = Build.Text("PriceGoldTxt", loc.UnlockPanel);
		// BuyLicence is told the currency by the string "SILVER" or "GOLD"; only the silver button
		// is stored.
		loc.PriceSilver_buy_btn = Build.Button("LicenceSilverBtn", loc.UnlockPanel, () => loc.BuyLicence("SILVER"), "BUY").gameObject;
		Build.Button("LicenceGoldBtn", loc.UnlockPanel, () => loc.BuyLicence("GOLD"), "BUY");
	}

	// The panel sits on the tab's container, so that the tab brings it back after the coins panel.
	static void Tournament(GameObject go, GameObject canvas, GameObject coins)
	{
		// The prize panel below is parented to the canvas, not to this container, so switching
		// tabs does not hide it.
		var t = go.AddComponent<TournamentPanel>();
		t.TaskText = Build.Text("TaskText", go);
		t.TimerText = Build.Text("TimerText", go);
		t.PrizepoolSilverText = Build.Text("PrizepoolSilverText", go);
		t.PrizepoolGoldText = Build.Text("PrizepoolGoldText", go);
		t.ParticipantsNumText = Build.Text("ParticipantsNumText", go);
		t.TrophiesText = new[] { Build.Text("Trophies1Text", go), Build.Text("Trophies2Text", go), Build.Text("Trophies3Text", go) };
		t.Trophies = new[] { Build.Sprite("Trophy_1"), Build.Sprite("Trophy_2"), Build.Sprite("Trophy_3") };
		t.PanelCoins = coins;

		t.PanelJoin = Build.UI("PanelJoin", go, false);
		// The join buttons are ordered FREE, SILVER and GOLD, each passing that string to JoinBtn.
		t.JoinBtns = new[] {
			Build.Button("JoinFreeBtn", t.PanelJoin, () => t.JoinBtn("FREE")).gameObject,
			Build.Button("JoinSilverBtn", t.PanelJoin, () => t.JoinBtn("SILVER")).gameObject,
			Build.Button("JoinGoldBtn", t.PanelJoin, () => t.JoinBtn("GOLD")).gameObject };
		t.PanelEnter = Build.UI("PanelEnter", go, false);
		Build.Button("EnterTournamentBtn", t.PanelEnter, t.EnterTournament, "START");

		t.PanelGetPrizeTournament = Build.Panel("PanelGetPrizeTournament", canvas, false);
		t.CongratulationText = Build.Text("CongratulationText", t.PanelGetPrizeTournament);
		t.TrophyImage = Build.Image("TrophyImage", t.PanelGetPrizeTournament);
		t.WonPrizesText = new[] { Build.Text("WonSilverText", t.PanelGetPrizeTournament), Build.Text("WonGoldText", t.PanelGetPrizeTournament) };
		Build.Button("CollectPrizeBtn", t.PanelGetPrizeTournament, t.CollectPrizeLastTournament);

		// With a range of 0 to 1 and whole numbers only, the slider has exactly two positions.
		t.MultiplayerSlider = Build.Slider("MultiplayerSlider", go);
		t.MultiplayerSlider.minValue = 0;
		t.MultiplayerSlider.maxValue = 1;
		t.MultiplayerSlider.wholeNumbers = true;
		// The listener drops the new value and calls MultiplayerSwitch with no argument on every
		// change.
		t.MultiplayerSlider.onValueChanged.AddListener(v => t.MultiplayerSwitch());
		t.MultiplayerSliderText = Build.Text("MultiplayerSliderText", go);
	}

	// Two special buttons, each swapped for its item (a panel the player closes); the settings
	// panel hides button 0 while it is open.
	static void Specials(GameObject canvas, GameObject prefabs)
	{
		GameObject holder = Build.UI("SpecialItems", canvas);
		var specials = holder.AddComponent<SpecialItems>();
		specials.SpecialItemsButtons = new GameObject[2];
		specials.SpecialItem = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// The index is copied per pass so each button's lambda shows its own item. Capturing i
			// directly would give 2 after the loop, past the end of both two-element arrays.
			int index = i;
			specials.SpecialItemsButtons[i] = Build.Button("SpecialBtn" + i, holder, () => specials.ShowItem(index)).gameObject;
			// Item panels live under the prefab holder and get ClosePanel, which wires up the
			// close button that is given no action here.
			GameObject item = Build.Panel("SpecialItem" + i, prefabs);
			item.AddComponent<ClosePanel>();
			Build.Button("CloseSpecialBtn", item);
			specials.SpecialItem[i] = item;
		}
		// The settings panel starts hidden, and only its two buttons open and close it.
		GameObject settings = Build.Panel("SettingsPanel", canvas, false);
		Build.Button("SettingsBtn", canvas, () => settings.SetActive(true), "SETTINGS");
		Build.Button("CloseSettingsBtn", settings, () => settings.SetActive(false));
	}
}

// Host: the close button of a special item panel destroys that panel (the copy, not the prefab).
public class ClosePanel : MonoBehaviour
{
	void Awake()
	{
		// The listener is added when Awake runs, on the first Button found on the object or its
		// active children, and a click destroys the whole panel object it sits on.
		GetComponentInChildren<Button>().onClick.AddListener(() => Destroy(gameObject));
	}
}
