// Tests: scene 1 store and equipment (jobs 11-14) and the item lists they keep in PlayerPrefs.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuStoreTests : GameTest
{
	/// <summary>
	/// Looks up localized text through LanguageManager.Instance, which OpenStore provides because
	/// OpenMenu loads the start scene before the menu.
	/// </summary>
	static string T(string key) => LanguageManager.Instance.GetText(key);

	/// <summary>
	/// Lists the direct children of a container in sibling order, with "(Clone)" stripped so that
	/// instantiated prefabs compare by their plain names.
	/// </summary>
	static string[] Children(string container) =>
		Obj(container).transform.Cast<Transform>().Select(t => t.name.Replace("(Clone)", "")).ToArray();

	/// <summary>
	/// Opens scene 1 by way of scene 0, opens the store, and runs one more frame so the click takes
	/// effect before any assertion.
	/// </summary>
	static void OpenStore()
	{
		OpenMenu();
		Click("StoreEquipmentBtn");
		Player.Frame();
	}

	[Fact]
	public void Job11_StoreListsEachKindAndClickingAnItemFillsTheBuyPanel()
	{
		OpenStore();
		// The store opens on the rods tab with three rod entries.
		Assert.Equal(new[] { "RodItemBtn", "RodItemBtn", "RodItemBtn" }, Children("StoreContainer"));
		Click("StoreLINES");
		Player.Frame();
		Assert.Equal(3, Children("StoreContainer").Length);
		// Line 3 is new: it carries the mark until it has been looked at.
		Assert.Single(Player.SceneObjects, go => go.name == "NewItemIcon(Clone)" && go.activeInHierarchy);
		Click("StoreContainer/LineItemBtn", 3);
		Assert.Equal(1, PlayerPrefs.GetInt("Lines_3"));
		Click("StoreLINES");
		Player.Frame();
		Assert.DoesNotContain(Player.SceneObjects, go => go.name == "NewItemIcon(Clone)" && go.activeInHierarchy);

		Click("StoreContainer/LineItemBtn", 1);
		Assert.True(Obj("ItemBuyPanel").activeSelf);
		Assert.Equal("Line 1", Text("NameItem"));
		Assert.Equal("40", Text("SilverCost"));
		Assert.Equal("1", Text("GoldCost"));
		Assert.Equal("", Text("LevelRequired"));
		Assert.True(Obj("SilverCoinBuyBtn").activeSelf);

		Click("StoreRODS");
		Player.Frame();
		Click("StoreContainer/RodItemBtn", 2);
		// At the default level, rods 2 and 3 hide the silver buy button, and rod 2 shows a
		// requirement of level 2.
		Assert.Equal("2 " + T("LEVEL_REQ"), Text("LevelRequired"));
		Assert.False(Obj("SilverCoinBuyBtn").activeSelf);
		Click("StoreContainer/RodItemBtn", 3);
		Assert.False(Obj("SilverCoinBuyBtn").activeSelf);

		// Every other tab must produce at least one entry.
		foreach (string kind in new[] { "LURES", "FLOATS", "HOOKS", "OTHERS" })
		{
			Click("Store" + kind);
			Player.Frame();
			Assert.NotEmpty(Children("StoreContainer"));
		}
		Click("StoreContainer/OtherItemBtn", 3);
		Assert.Equal(T("OTHER_3"), Text("NameItem"));
	}

	[Fact]
	public void Job12_BuyingPaysAndAddsTheItemOrShowsWhyNot()
	{
		// Each equipment list is a set of "item*value" pairs separated by ';', and an item of -1
		// marks an empty slot.
		PlayerPrefs.SetInt("LEVEL", 1);
		PlayerPrefs.SetInt("SILVER_COINS", 60);
		PlayerPrefs.SetString("LURES", "0*-1;-1*0");
		OpenStore();
		Click("StoreLURES");
		Player.Frame();
		// With 60 silver, lure 4 fails with the coins error, whose extra button opens the coin
		// panel.
		Click("StoreContainer/LureItemBtn", 4);
		Click("SilverCoinBuyBtn");
		Assert.True(Obj("BuyPanelError").activeSelf);
		Assert.Equal(T("ERROR_BUY_COINS"), Text("BuyErrorText"));
		Assert.True(Obj("MoreCoinsBtn").activeSelf);
		Click("MoreCoinsBtn");
		Assert.True(Obj("PanelCoins").activeSelf);

		// Silver drops from 60 to 10, so lure 1 costs 50. The empty slot -1*0 becomes 1*20, and
		// the equipment list gains a lure button.
		Click("StoreContainer/LureItemBtn", 1);
		Click("SilverCoinBuyBtn");
		Assert.Equal("0*-1;1*20", PlayerPrefs.GetString("LURES"));
		Assert.Equal(10, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal("10", Text("SilverCoinsTxt"));
		Assert.Contains("LureItemBtn", Children("EquipmentContainer"));

		// Buying lure 1 again, this time for one gold, adds 20 to the same slot (20 becomes 40)
		// instead of taking a new slot.
		PlayerPrefs.SetInt("GOLD_COINS", 5);
		Click("GoldCoinBuyBtn");
		Player.Frame();
		Assert.Equal("0*-1;1*40", PlayerPrefs.GetString("LURES"));
		Assert.Equal(4, PlayerPrefs.GetInt("GOLD_COINS"));

		// Lure 3 is refused with the general error, without a more-coins button, and the gold
		// stays at 4.
		Click("StoreContainer/LureItemBtn", 3);
		Click("GoldCoinBuyBtn");
		Assert.Equal(T("ERROR_BUY"), Text("BuyErrorText"));
		Assert.False(Obj("MoreCoinsBtn").activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("GOLD_COINS"));
	}

	[Fact]
	public void Job12_RodsAndFloatsTakeASlotEachEvenWhenAlreadyOwned()
	{
		// Rod 1 is already in slot 2, yet the purchase fills the empty third slot with 1*-1. Once
		// no empty slot is left, the next purchase is refused, and gold goes from 10 to 8 over the
		// two clicks.
		PlayerPrefs.SetInt("GOLD_COINS", 10);
		PlayerPrefs.SetString("RODS", "0*-1;1*-1;-1*0");
		OpenStore();
		Click("StoreContainer/RodItemBtn", 1);
		Click("GoldCoinBuyBtn");
		Assert.Equal("0*-1;1*-1;1*-1", PlayerPrefs.GetString("RODS"));
		Click("GoldCoinBuyBtn");
		Assert.Equal(T("ERROR_BUY"), Text("BuyErrorText"));
		Assert.Equal(8, PlayerPrefs.GetInt("GOLD_COINS"));
	}

	[Fact]
	public void Job13_ASlotIsBoughtForCoinsOrRefused()
	{
		// Hooks start with one hook and the unlock button. A slot costs 50 silver (70 becomes 20)
		// and appends -1*0 to HOOKS.
		PlayerPrefs.SetInt("SILVER_COINS", 70);
		OpenStore();
		Click("EquipHOOKS");
		Player.Frame();
		Assert.Equal(new[] { "HookItemBtn", "UnlockItemBtn" }, Children("EquipmentContainer"));
		Click("UnlockItemBtn");
		Player.Frame();
		Assert.True(Obj("PlaceEquipBuyPanel").activeSelf);
		Assert.Equal("50", Text("PlaceSilverCost"));
		Click("PlaceSilverBuyBtn");
		Player.Frame();
		Assert.Equal("0*-1;-1*0", PlayerPrefs.GetString("HOOKS"));
		Assert.Equal(20, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.False(Obj("PlaceEquipBuyPanel").activeSelf);
		Assert.Equal(new[] { "HookItemBtn", "EmptyItemBtn", "UnlockItemBtn" }, Children("EquipmentContainer"));

		// With 20 silver the second unlock shows the place error and changes neither the coins nor
		// the list.
		Click("UnlockItemBtn");
		Click("PlaceSilverBuyBtn");
		Assert.True(Obj("PlacePanelError").activeSelf);
		Assert.Equal(20, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal("0*-1;-1*0", PlayerPrefs.GetString("HOOKS"));

		// OTHERS start from the worn item 0.
		PlayerPrefs.SetInt("GOLD_COINS", 1);
		// Unlocking for gold takes the single gold coin and appends -1*0 after 0*1.
		Click("EquipOTHERS");
		Player.Frame();
		Click("UnlockItemBtn");
		Click("PlaceGoldBuyBtn");
		Assert.Equal("0*1;-1*0", PlayerPrefs.GetString("OTHERS"));
		Assert.Equal(0, PlayerPrefs.GetInt("GOLD_COINS"));
	}

	[Fact]
	public void Job14_EquipmentItemsOpenTheirViewAndAreRemovedButNeverItemZero()
	{
		// The list draws one button per filled slot, one EmptyItemBtn per -1 slot, and then the
		// unlock button.
		PlayerPrefs.SetString("RODS", "0*-1;2*-1;-1*0");
		OpenStore();
		Assert.Equal(new[] { "RodItemBtn", "RodItemBtn", "EmptyItemBtn", "UnlockItemBtn" }, Children("EquipmentContainer"));
		Click("EquipmentContainer/RodItemBtn", 2);
		Assert.True(Obj("EquipViewItemPanel").activeSelf);
		Assert.Equal("Rod 2", Text("ViewNameItem"));
		Assert.Equal(T("CAST_RANGE") + " 55m", Text("ViewDescription"));
		// Remove sets that slot's item to -1 (2*-1 becomes -1*-1), so the number of slots stays
		// the same.
		Click("RemoveBtn");
		Player.Frame();
		Assert.Equal("0*-1;-1*-1;-1*0", PlayerPrefs.GetString("RODS"));
		Assert.False(Obj("EquipViewItemPanel").activeSelf);
		Assert.Equal(new[] { "RodItemBtn", "EmptyItemBtn", "EmptyItemBtn", "UnlockItemBtn" }, Children("EquipmentContainer"));

		// Item 0 in slot 1 gets no remove button, and even a direct RemoveItem call leaves RODS
		// unchanged.
		Click("EquipmentContainer/RodItemBtn", 1);
		Assert.False(Obj("RemoveBtn").activeSelf);
		Get<EquipItemView>("EquipViewItemPanel").RemoveItem();
		Assert.Equal("0*-1;-1*-1;-1*0", PlayerPrefs.GetString("RODS"));
	}

	[Fact]
	public void Job14_UseOthersItemEquipsABoatAndWearsOneClothOfAKind()
	{
		// Entries whose value is 1 are drawn as UseOtherItemBtn, and those with 0 as OtherItemBtn.
		PlayerPrefs.SetString("HUMAN", "ALEX");
		PlayerPrefs.SetString("OTHERS", "0*1;3*0;1*0");
		OpenStore();
		Click("EquipOTHERS");
		Player.Frame();
		Assert.Equal(new[] { "UseOtherItemBtn", "OtherItemBtn", "OtherItemBtn", "UnlockItemBtn" }, Children("EquipmentContainer"));
		Click("EquipmentContainer/OtherItemBtn", 1);
		Assert.Equal(T("OTHER_3"), Text("ViewNameItem"));
		Assert.True(Obj("UseBtn").activeSelf);
		// Using item 3 sets its value to 1, while item 0 keeps its 1.
		Click("UseBtn");
		Player.Frame();
		Assert.Equal("0*1;3*1;1*0", PlayerPrefs.GetString("OTHERS"));

		// Index 1 now picks item 1. Using it sets item 1 to 1 and item 0 to 0, while item 3 keeps
		// its 1, and Alex's renderer switches to ClothMale_1.
		Click("EquipmentContainer/OtherItemBtn", 1);
		Click("UseBtn");
		Assert.Equal("0*0;3*1;1*1", PlayerPrefs.GetString("OTHERS"));
		Assert.Equal("ClothMale_1", Obj("Alex").transform.Find("objdefault").GetComponent<Renderer>().material.name);

		// Use is offered for other items only.
		Click("EquipRODS");
		Player.Frame();
		Click("EquipmentContainer/RodItemBtn", 1);
		Player.Frame();
		Assert.False(Obj("UseBtn").activeSelf);
	}
}
