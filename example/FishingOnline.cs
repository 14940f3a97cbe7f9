// Host: the fishing scenes' online parts: MultiplayerScript with the remote anglers' and boats'
// prefabs, the "SocketIO" object, the chat and the catch news; and scene 11's TournamentScene with
// its top-3 panel and TournamentDonePanel.
using SocketIO;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class FishingScene
{
	/// <summary>
	/// Builds the scene-root multiplayer objects plus the chat and catch news on the canvas. It
	/// needs hud and prefabs, so Make calls it after Hud.
	/// </summary>
	void Multiplayer()
	{
		MultiplayerScript multiplayer = Build.Obj("Multiplayer").AddComponent<MultiplayerScript>();
		// One room per lake, so anglers meet those fishing the same water.
		multiplayer.StaticRoom = true;
		// Location 2 gives the room name Location2, location 3 gives Location3, and the tournament
		// lake 11 gives Tournament.
		multiplayer.room_name = location == 11 ? "Tournament" : "Location" + location;
		// The remote anglers' prefabs, in the same order as MainGameScript.Humans: Alex, then
		// Marietta.
		multiplayer.playerGameObj = new[] { RemoteAngler("ClientAlex"), RemoteAngler("ClientMarietta") };
		// Indexed by the owned boat's ClientBoatID (GameData's boats are Others 3 and 4); slot 1 is the fallback.
		GameObject rowing = RemoteBoat("ClientRowBoat", ClientBoat.Boat_type.Wiosla);
		// Five entries: 0 and 2 stay null, 1 and 3 share the rowing prefab, and 4 is the motor
		// boat. For example, a ClientBoatID of 4 picks ClientMotorBoat.
		multiplayer.BoatsGameObj = new[] { null, rowing, null, rowing, RemoteBoat("ClientMotorBoat", ClientBoat.Boat_type.Silnik) };
		// The socket connects as the scene starts; only built when multiplayer is switched on.
		if (PlayerPrefs.GetString("MULTIPLAYER", "OFF") == "ON")
			Build.Obj("SocketIO").AddComponent<SocketIOComponent>().url = Build.ServerBase;

		GameObject go = Build.UI("Chat", hud);
		Chat chat = go.AddComponent<Chat>();
		chat.NotyfiChatPanel = Build.UI("ChatNotifications", go);
		// The full chat starts hidden and holds the text, input field and send button. ChatButton
		// sits outside it and calls OpenCloseChat.
		chat.FullChatPanel = Build.Panel("FullChat", go, false);
		chat.ChatText = Build.Text("ChatText", chat.FullChatPanel);
		chat.InputText = Build.Input("ChatInput", chat.FullChatPanel);
		Build.Button("ChatSendButton", chat.FullChatPanel, chat.Sendmessage);
		Build.Button("ChatButton", go, chat.OpenCloseChat, "CHAT");
		// The notification prefab lives under the inactive holder. Its 400 by 30 size replaces the
		// 100 by 100 that Build.UI gives every UI object.
		Text note = Build.Text("ChatNotification", prefabs);
		note.rectTransform.sizeDelta = new Vector2(400, 30);
		note.gameObject.AddComponent<ChatNotyficationItemFadeOut>();
		chat.NotificationItem = note.gameObject;

		FishNotyfication news = Build.UI("FishNotyfication", hud).AddComponent<FishNotyfication>();
		news.NotyfiFishPanel = Build.UI("FishNotifications", news.gameObject);
		// Each catch-news item is an Image with a child Text, faded out by NotyficationItemFadeOut
		// and sized like the chat notification.
		Image item = Build.Image("FishNotification", prefabs);
		item.rectTransform.sizeDelta = new Vector2(400, 30);
		Build.Text("FishNotificationText", item.gameObject);
		item.gameObject.AddComponent<NotyficationItemFadeOut>();
		news.NotificationItem = item.gameObject;
	}

	// Another player's angler: name label and flag over the head, cloth, rod with its reel, spine, hand.
	GameObject RemoteAngler(string name)
	{
		// Mirrors a local angler's rig under the Prefabs holder: lower spine, then spine, then the
		// left hand and the rod, with the bone, guide and reel under the rod.
		GameObject body = Build.Obj(name, prefabs);
		HumanClient client = body.AddComponent<HumanClient>();
		client.Anims = body.AddComponent<Animator>();
		// Thing sets a world position. The prefab body is a new object at the origin, so (0, 1.8,
		// 0) is 1.8 above the body, the same height at which Angler places objdefault.
		client.ClothObj = Thing("ClientCloth", new Vector3(0, 1.8f, 0), body).GetComponent<Renderer>();
		client.RotSplineDown = Build.Obj("ClientSplineDown", body).transform;
		client.RotSpline = Build.Obj("ClientSpline", client.RotSplineDown.gameObject).transform;
		client.LeftHandPoint = Build.Obj("ClientLeftHand", client.RotSpline.gameObject).transform;
		// The same offset as a local angler's HandRodPoint, (0.3, 1.3, 0.3).
		GameObject rod = Thing("ClientRod", new Vector3(0.3f, 1.3f, 0.3f), client.RotSpline.gameObject);
		ClientRod clientRod = client.Rod_client = rod.AddComponent<ClientRod>();
		client.RodObj = rod.GetComponent<Renderer>();
		clientRod.Bones = new[] { Build.Obj("ClientRodBone", rod).transform };
		clientRod.PrzelotkaFirst = Build.Obj("ClientRodGuide", rod).transform;
		clientRod.bowing_factor = 0.2f;
		Kolowrotek reel = Build.Obj("ClientReel", rod).AddComponent<Kolowrotek>();
		reel.Anim = reel.gameObject.AddComponent<Animator>();
		// The reel is marked as a client reel and linked back to this HumanClient.
		reel.IsClient = true;
		reel.humanClient = client;
		GameObject label = Build.Obj("ClientLabel", body);
		label.transform.localPosition = new Vector3(0, 2.4f, 0);
		client.ClientNametext = label.AddComponent<TextMesh>();
		label.AddComponent<ClientLabel>();
		// The label sits at 2.4 and the flag at world height 2.7, so the flag ends up 0.3 above
		// the label it is parented to.
		client.ClientFlagMaterial = Thing("ClientFlag", new Vector3(0, 2.7f, 0), label).GetComponent<Renderer>();
		return body;
	}

	GameObject RemoteBoat(string name, ClientBoat.Boat_type type)
	{
		// Placed at the origin under the inactive holder; the sound clip takes the boat's name and
		// lasts two seconds.
		GameObject go = Thing(name, Vector3.zero, prefabs);
		ClientBoat boat = go.AddComponent<ClientBoat>();
		boat.BoatType = type;
		boat.SitPoint = Build.Obj("SitPoint", go).transform;
		boat.FishingPoint = Build.Obj("ClientFishingPoint", go).transform;
		boat.Anims = go.AddComponent<Animator>();
		go.AddComponent<AudioSource>().clip = new AudioClip(name, 2f);
		boat.EngineSplash = Build.Obj("ClientEngineSplash", go).AddComponent<ParticleSystem>();
		return go;
	}

	// Scene 11: time left, task and participants, the top 3 with flags and own place, then the results.
	void Tournament()
	{
		// Make calls this only for location 11, after Multiplayer, so every other part of the HUD
		// already exists.
		GameObject go = Build.UI("TournamentScene", hud);
		TournamentScene tournament = go.AddComponent<TournamentScene>();
		GameObject top = Build.Panel("TournamentPanel", go);
		tournament.ParticipantsNumText = Build.Text("Participants", top);
		tournament.CounterTimeText = Build.Text("TimeLeft", top);
		tournament.TaskText = Build.Text("Task", top);
		tournament.PlayersPlacesText = new Text[3];
		tournament.PlayersValueText = new Text[3];
		tournament.FlagsImage = new Image[3];
		// PositionsPanel has four entries: 0 to 2 are the top-three rows filled by the loop, and 3
		// is the own-position panel set after it. LastPositionValues has the same length.
		tournament.PositionsPanel = new Image[4];
		for (int i = 0; i < 3; i++)
		{
			string place = "Place" + (i + 1);
			GameObject row = Build.Panel(place, top);
			tournament.PositionsPanel[i] = row.GetComponent<Image>();
			tournament.PlayersPlacesText[i] = Build.Text(place + "Name", row);
			tournament.PlayersValueText[i] = Build.Text(place + "Value", row);
			tournament.FlagsImage[i] = Build.Image(place + "Flag", row);
			tournament.FlagsImage[i].enabled = false;
		}
		tournament.MyPositionPanel = Build.Panel("MyPosition", top, false);
		tournament.PositionsPanel[3] = tournament.MyPositionPanel.GetComponent<Image>();
		// The own-position texts, in order: place, name, value.
		tournament.YouOverPlace = new[] { Build.Text("MyPlace", tournament.MyPositionPanel), Build.Text("MyName", tournament.MyPositionPanel), Build.Text("MyValue", tournament.MyPositionPanel) };
		tournament.LastPositionValues = new float[4];
		tournament.MyColorList = new Color(1f, 0.8f, 0f);
		tournament.NormalColorList = Color.white;
		tournament.NormalColorPositionPanel = new Color(0f, 0f, 0f, 0.5f);
		tournament.MyNormalColorPositionPanel = new Color(0f, 0.3f, 0f, 0.5f);
		tournament.UpColorPositionPanel = Color.green;
		tournament.DownColorPositionPanel = Color.red;
		tournament.BellSound = go.AddComponent<AudioSource>();
		tournament.BellSound.clip = new AudioClip("bell", 2f);
		// The cups, in place order: index 0 gold, 1 silver, 2 bronze.
		tournament.Puchary = new[] { Build.Sprite("CupGold"), Build.Sprite("CupSilver"), Build.Sprite("CupBronze") };

		// The results panel starts hidden. TournamentDonePanel gets the top panel as
		// TournamentMainPanel, and the results' OK button calls ShowWinerPrize.
		GameObject done = tournament.ShowDonePanel = Build.Panel("TournamentDone", go, false);
		TournamentDonePanel results = done.AddComponent<TournamentDonePanel>();
		results.TournamentMainPanel = top;
		tournament.TextTournamentResult = Build.Text("TournamentResultText", done).gameObject;
		tournament.ShowTop3Panel = Build.Panel("Top3", done);
		results.PlacePlayerName = new Text[3];
		results.PlacePlayerDesc = new Text[3];
		results.FlagsImage = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			string place = "Result" + (i + 1);
			results.PlacePlayerName[i] = Build.Text(place + "Name", tournament.ShowTop3Panel);
			results.PlacePlayerDesc[i] = Build.Text(place + "Desc", tournament.ShowTop3Panel);
			results.FlagsImage[i] = Build.Image(place + "Flag", tournament.ShowTop3Panel);
			results.FlagsImage[i].enabled = false;
		}
		results.YouPlace = Build.Panel("YouPlace", done, false);
		results.PlacePlayerYou = new[] { Build.Text("YouPlaceNumber", results.YouPlace), Build.Text("YouPlaceName", results.YouPlace), Build.Text("YouPlaceDesc", results.YouPlace) };
		Build.Button("TournamentDoneOkButton", done, tournament.ShowWinerPrize);

		GameObject prize = tournament.ShowPrizePanel = Build.Panel("PrizePanel", done, false);
		tournament.WinerText = Build.Text("WinerText", prize);
		tournament.PucharImage = Build.Image("Cup", prize);
		// Prize texts: index 0 is silver, 1 is gold. The prize panel starts hidden, and its button
		// calls CollectPrizeAndExit.
		tournament.Prizes_value = new[] { Build.Text("PrizeSilver", prize), Build.Text("PrizeGold", prize) };
		Build.Button("CollectPrizeButton", prize, tournament.CollectPrizeAndExit);
	}
}
