// Host: the Store's inspector data, the same in every scene (levels, fish, rods, lines, hooks,
// floats, lures and others, a few of each). Item 0 of each kind is the free gear a new player owns;
// the store lists Ids above 0. Fish Ids equal their index (some scripts index GameFish by Id).
// Models are simple prefabs under the scene's prefab holder; a scene may swap in its own.
using UnityEngine;

public static class GameData
{
	static readonly string[] FishNames = { "Pike", "Perch", "Zander", "Carp", "Bream", "Roach", "Catfish", "Tench" };
	static readonly Vector2[] FishWeights = {
		new Vector2(0.5f, 9f), new Vector2(0.1f, 1.5f), new Vector2(0.5f, 6f), new Vector2(1f, 12f),
		new Vector2(0.5f, 5f), new Vector2(0.1f, 1.2f), new Vector2(2f, 30f), new Vector2(0.3f, 3f) };
	static readonly string[] LureNames = { "Worm", "Maggot", "Corn", "Spinner", "Wobbler" };
	static readonly string[] OtherNames = { "Cap", "Hat", "Winter cap", "Rowing boat", "Motorboat" };

	static readonly float[] Tenths = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };
	static readonly float[] Diameters = { 0.12f, 0.16f, 0.2f, 0.24f };

	// Adds a fully set-up Store to go; prefabs is the scene's inactive prefab holder.
	public static Store AddStore(GameObject go, GameObject prefabs)
	{
		Store store = go.AddComponent<Store>();

		int[] maxExp = { 50, 100, 200, 350, 550, 800, 1100, 1500, 2000, 2600 };
		store.GameLevels = new Store.Levels[maxExp.Length];
		for (int i = 0; i < maxExp.Length; i++) store.GameLevels[i] = new Store.Levels { Max_Exp = maxExp[i] };

		store.GameFish = new Store.FishesData[FishNames.Length];
		for (int id = 0; id < FishNames.Length; id++)
		{
			GameObject model = Build.Obj("Fish_" + id, prefabs);
			model.AddComponent<MeshRenderer>();
			model.AddComponent<Fish>();
			store.GameFish[id] = new Store.FishesData {
				Id = id, name_en = FishNames[id], name_pl = FishNames[id], Weights = FishWeights[id],
				Scales = new Vector2(0.1f, 0.4f), CastTime = new Vector2(1.5f, 3f), Model = model, exp_factor = 1f,
				Image = Build.Sprite("Fish_" + id), LanguageKey = "FISH_" + id };
		}

		// Rod 3 is sold for gold only (no silver price).
		int[,] rods = { { 0, 0, 0 }, { 100, 2, 0 }, { 300, 5, 2 }, { 0, 10, 4 } };
		float[] ranges = { 30, 40, 55, 70 };
		store.GameRods = new Store.RodsData[4];
		for (int id = 0; id < 4; id++)
			store.GameRods[id] = new Store.RodsData {
				Id = id, name_en = "Rod " + id, name_pl = "Wedka " + id, PriceSilver = rods[id, 0], PriceGold = rods[id, 1],
				LevelReg = rods[id, 2], Model = RodModel(id, prefabs), Icon = Build.Sprite("Rod_" + id),
				RodMaterial = Build.Material("Rod_" + id), RangeTrow = ranges[id] };

		int[,] lines = { { 0, 0, 0, 100 }, { 40, 1, 0, 150 }, { 120, 3, 1, 200 }, { 250, 6, 3, 300 } };
		store.GameLines = new Store.Lines[4];
		for (int id = 0; id < 4; id++)
			store.GameLines[id] = new Store.Lines {
				Id = id, name_en = "Line " + id, name_pl = "Zylka " + id, PriceSilver = lines[id, 0], PriceGold = lines[id, 1],
				LevelReg = lines[id, 2], lenght = lines[id, 3], Line_strength_max = Tenths[id + 2] / 2,
				diameter = Diameters[id], Icon = Build.Sprite("Line_" + id), isNew = id == 3 };

		int[,] hooks = { { 0, 0, 0, 3 }, { 20, 1, 0, 5 }, { 60, 2, 2, 5 }, { 150, 4, 3, 10 } };
		store.GameHooks = new Store.Hooks[4];
		for (int id = 0; id < 4; id++)
			store.GameHooks[id] = new Store.Hooks {
				Id = id, name_en = "Hook " + id, name_pl = "Haczyk " + id, PriceSilver = hooks[id, 0], PriceGold = hooks[id, 1],
				LevelReg = hooks[id, 2], quantity = hooks[id, 3], Hook_strength_max = Tenths[id + 2] / 2,
				size = Tenths[id + 1], Icon = Build.Sprite("Hook_" + id) };

		int[,] floats = { { 0, 0, 0 }, { 30, 1, 0 }, { 90, 2, 2 } };
		store.GameFloats = new Store.Floats[3];
		for (int id = 0; id < 3; id++)
			store.GameFloats[id] = new Store.Floats {
				Id = id, name_en = "Float " + id, name_pl = "Splawik " + id, PriceSilver = floats[id, 0], PriceGold = floats[id, 1],
				LevelReg = floats[id, 2], Model = Model("Float_" + id, prefabs), Icon = Build.Sprite("Float_" + id) };

		// Baits 0-2 hang under a float; 3 and 4 are spinning lures with their own model, heavy enough to
		// sink (Weight is how fast a lure goes down, as MainGameScript reads it).
		int[][] lureFish = { new[] { 1, 3, 4, 5, 7 }, new[] { 1, 4, 5, 7 }, new[] { 3, 4, 7 }, new[] { 0, 1, 2 }, new[] { 0, 2, 6 } };
		int[,] lures = { { 0, 0, 0, -1 }, { 50, 1, 0, 20 }, { 150, 3, 2, 20 }, { 25, 1, 0, 3 }, { 80, 2, 1, 3 } };
		store.GameLures = new Store.LuresBalts[5];
		for (int id = 0; id < 5; id++)
		{
			bool spinning = id >= 3;
			store.GameLures[id] = new Store.LuresBalts {
				Id = id, name_en = LureNames[id], name_pl = LureNames[id], PriceSilver = lures[id, 0], PriceGold = lures[id, 1],
				LevelReg = lures[id, 2], quantity = lures[id, 3], Weight = spinning ? 2f : Tenths[id + 1] / 20, FishesID = lureFish[id],
				fish_weight_percent = Tenths[id], Skutecznosc = 1 + id,
				type = spinning ? Store.LuresBalts.Type.spinn_type : Store.LuresBalts.Type.float_type,
				Model = spinning ? Model("Lure_" + id, prefabs) : null, Icon = Build.Sprite("Lure_" + id),
				Texture_balt = Build.Material("Lure_" + id), LanguageKey = "LURE_" + id };
		}

		// Others: 0 is the free cap, 1 and 2 cloths (2 new), 3 a rowing boat, 4 a motor boat (gold only).
		string[] types = { "CLOTH", "CLOTH", "CLOTH", "BOAT", "BOAT" };
		int[,] others = { { 0, 0, 0 }, { 60, 2, 0 }, { 200, 4, 2 }, { 500, 10, 1 }, { 0, 25, 3 } };
		store.GameOthers = new Store.Others[5];
		for (int id = 0; id < 5; id++)
		{
			bool boat = types[id] == "BOAT";
			store.GameOthers[id] = new Store.Others {
				Id = id, type = types[id], name_en = OtherNames[id], name_pl = OtherNames[id], description = types[id] + " " + id,
				Icon = Build.Sprite("Other_" + id), ItemImage = Build.Sprite("OtherImage_" + id), Icon_female = Build.Sprite("OtherFemale_" + id),
				PriceSilver = others[id, 0], PriceGold = others[id, 1], LevelReg = others[id, 2],
				cloth_material_male = boat ? null : Build.Material("ClothMale_" + id),
				cloth_material_female = boat ? null : Build.Material("ClothFemale_" + id),
				Model = boat ? BoatModel(id, prefabs) : null, LanguageKey = "OTHER_" + id, isNew = id == 2 };
		}
		return store;
	}

	static GameObject Model(string name, GameObject prefabs)
	{
		GameObject go = Build.Obj(name, prefabs);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// A rod: its first guide, two bones that bend and its reel.
	static GameObject RodModel(int id, GameObject prefabs)
	{
		GameObject go = Model("Rod_" + id, prefabs);
		Rod rod = go.AddComponent<Rod>();
		rod.Bones = new[] { Build.Obj("Bone1", go).transform, Build.Obj("Bone2", go).transform };
		rod.PrzelotkaFirst = Build.Obj("PrzelotkaFirst", rod.Bones[1].gameObject).transform;
		rod.PrzelotkaFirst.localPosition = new Vector3(0, 2.5f, 0);
		rod.bowing_factor = 0.2f;
		GameObject reel = Build.Obj("Kolowrotek", go);
		reel.AddComponent<Kolowrotek>().Anim = reel.AddComponent<Animator>();
		return go;
	}

	// A boat: where the angler sits (and fishes) aboard, its animator, sound and engine splash.
	static GameObject BoatModel(int id, GameObject prefabs)
	{
		GameObject go = Model("Boat_" + id, prefabs);
		Boat boat = go.AddComponent<Boat>();
		boat.ClientBoatID = id;
		boat.BoatType = id == 3 ? Boat.Boat_type.Wiosla : Boat.Boat_type.Silnik;
		boat.HumanPoint = Build.Obj("HumanPoint", go).transform;
		boat.FishingPoint = Build.Obj("FishingPoint", go).transform;
		boat.speed_max = id == 3 ? 1 : 3;
		boat.Anims = go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		if (boat.BoatType == Boat.Boat_type.Silnik) Build.Obj("EngineSplash", go).AddComponent<ParticleSystem>();
		return go;
	}
}
