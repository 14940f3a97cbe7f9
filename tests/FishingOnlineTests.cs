// Tests: multiplayer (jobs 40-42) with the game on one side and, on the other, a socket.io client
// speaking the same events; and the tournament lake (job 43).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game's multiplayer against a socket.io client on the same server and checks both
/// directions. Events the peer emits must show on the game's mirrored angler (HumanClient), and the
/// game's own actions must reach the peer as events. Peer keeps every incoming event in a queue,
/// and Receive rescans that queue while game frames run. Each multiplayer test calls Online before
/// StartFishing and then Join, which announces a second player in room Location2. The tournament
/// test starts its own server with 12-second tournaments, registers two rivals over HTTP and plays
/// through to the prize.
/// </summary>
public class FishingOnlineTests : FishingTest
{
	// Another player, as a plain socket.io client in the lake's room.
	sealed class Peer : IDisposable
	{
		readonly SocketIOClient.SocketIO io;
		/// <summary>
		/// Holds every event received, in arrival order, with only its first argument. Nothing is
		/// ever dequeued, so each scan in Receive sees old events again.
		/// </summary>
		readonly ConcurrentQueue<(string name, JsonElement data)> got = new ConcurrentQueue<(string, JsonElement)>();

		public Peer(string server)
		{
			io = new SocketIOClient.SocketIO(new Uri(server));
			// Only argument 0 is kept, read as a JsonElement, and the handler finishes
			// synchronously.
			io.OnAny((name, context) => { got.Enqueue((name, context.GetValue<JsonElement>(0))); return Task.CompletedTask; });
			// Waits at most 5 s and ignores the result, so a failed connect only shows later as a
			// null from Receive.
			io.ConnectAsync().Wait(5000);
		}

		/// <summary>
		/// Sends one object argument whose values are all strings. A repeated key makes
		/// ToDictionary throw. The send waits at most 5 s.
		/// </summary>
		public void Emit(string name, params (string key, string value)[] fields) =>
			io.EmitAsync(name, new object[] { fields.ToDictionary(f => f.key, f => f.value) }).Wait(5000);

		// Runs the game until this peer has received the event; returns its fields.
		public Dictionary<string, string> Receive(string name, Func<Dictionary<string, string>, bool> where = null)
		{
			Dictionary<string, string> found = null;
			Until(() =>
			{
				// Each pass scans the whole queue and later matches overwrite earlier ones, so the
				// last matching event wins.
				foreach (var e in got)
				{
					// Each value becomes its JSON text, so a number 6 reads as "6". The payload
					// must be a JSON object, or EnumerateObject throws.
					var fields = e.data.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ToString());
					if (e.name == name && (where == null || where(fields))) found = fields;
				}
				return found != null;
			}, 10);
			return found;
		}

		public void Dispose()
		{
			// The disconnect gets 2 s before the client is disposed.
			io.DisconnectAsync().Wait(2000);
			io.Dispose();
		}
	}

	static void Online(string name)
	{
		PlayerPrefs.SetString("MULTIPLAYER", "ON");
		PlayerPrefs.SetString("USER_NAME", name);
		PlayerPrefs.SetString("COUNTRY", "PL");
	}

	Peer Join(string name = "Bob", string humanType = "0", string cloth = "2")
	{
		var peer = new Peer(ServerBase);
		// Job40 expects the mirrored angler to appear at position 3,1,-2, and cloth 2 selects
		// GameOthers[2]'s material.
		peer.Emit("USER_CONNECT", ("name", name), ("position", "3,1,-2"), ("country", "DE"), ("humman_type", humanType), ("cloth_id", cloth), ("room", "Location2"));
		return peer;
	}

	// The other player's angler (the server names it with its own id).
	static HumanClient Other()
	{
		// Returns null if no mirrored angler appears within the wait.
		Until(() => The<HumanClient>() != null, 10);
		return The<HumanClient>();
	}

	[Fact]
	public void Job40_OtherAnglersAreShownMirroredAndRemovedWhenTheyLeave()
	{
		// A device that writes decimal commas still sends and reads the dots that go over the wire.
		CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
		Online("Anna");
		PlayerPrefs.SetString("HUMAN", "MARIETTA");
		// With these prefs the game announces itself with humman_type 1 and cloth_id 1, as
		// asserted below.
		PlayerPrefs.SetString("OTHERS", "0*-1;1*1");
		StartFishing();
		Store store = The<Store>();
		using (Peer peer = Join())
		{
			var me = peer.Receive("USER_CONNECTED");
			Assert.Equal("Anna", me["name"]);
			Assert.Equal("1", me["humman_type"]);
			Assert.Equal("1", me["cloth_id"]);
			// The position arrives with dots although the current culture is pl-PL.
			Assert.Equal("0,1,-2", me["position"]);

			HumanClient bob = Other();
			Assert.NotNull(bob);
			// He stands where he joined until he moves.
			Assert.True(Within(2, () => Vector3.Distance(bob.transform.position, new Vector3(3, 1, -2)) < 0.05f));
			Assert.Equal("Bob", bob.ClientNametext.text);
			Assert.Equal("DE", bob.ClientFlagMaterial.material.mainTexture.name);
			// Assert.Same requires the very material instance from the store, not an equal copy.
			Assert.Same(store.GameOthers[2].cloth_material_male, bob.ClothObj.material);

			peer.Emit("MOVE", ("position", "6,1,-2"), ("rotation", "90"), ("anims", "Walking"));
			Assert.True(Until(() => Vector3.Distance(bob.transform.position, new Vector3(6, 1, -2)) < 0.1f, 10));
			Assert.True(bob.Anims.GetCurrentAnimatorStateInfo(0).IsName("Walking"));
			// The yaw is compared to one decimal place.
			Assert.Equal(90f, bob.transform.eulerAngles.y, 1);
			peer.Emit("ROD_CHANGE", ("rodid", "2"));
			Assert.True(Until(() => bob.RodObj.material == store.GameRods[2].RodMaterial, 10));
			peer.Emit("FISHING", ("position", "6,1,-2"), ("rotation", "0"), ("rod_bowing", "-40"), ("rot_spline", "5"), ("rot_spline_down", "3"), ("anims", "roll"));
			Assert.True(Until(() => bob.isRolling, 10));
			// One further frame runs before the bowing and the reel's animator state are read.
			Player.Frame();
			Assert.Equal(-40f, bob.Rod_client.bowing);
			Assert.True(bob.GetComponentInChildren<Kolowrotek>().Anim.GetCurrentAnimatorStateInfo(0).IsName("rolling"));
			// A landed fish: the anims change to "getfish" first (FISHING), then the fish is sent.
			peer.Emit("FISHING", ("position", "6,1,-2"), ("rotation", "0"), ("rod_bowing", "0"), ("rot_spline", "0"), ("rot_spline_down", "0"), ("anims", "getfish"));
			Assert.True(Until(() => bob.CurrentAnimNamePlay == "getfish", 10));
			peer.Emit("FISH_COUGHT", ("fish_id", "6"), ("fish_scale", "0.2"), ("fish_position", "6,0,8"), ("anims", "getfish"));
			Assert.True(Until(() => bob.CoughtFish != null, 10));
			// fish_id 6 spawns a clone of Fish_6.
			Assert.Equal("Fish_6(Clone)", bob.CoughtFish.name);
			// The boat appears where it was launched, even far from the angler, and seats him.
			peer.Emit("BOAT", ("rotation", "0"), ("anims", "BoatSwim"), ("boat_id", "3"), ("boat_speed", "1.5"), ("boat_position", "6,0,16"), ("boat_rotation", "0"));
			Assert.True(Until(() => bob.BoatObject != null, 10));
			Assert.Equal("ClientRowBoat(Clone)", bob.BoatObject.name);
			Player.Frames(2);
			// The boat must still exist two frames after the BOAT event.
			Assert.NotNull(bob.BoatObject);
			peer.Emit("BOAT", ("rotation", "0"), ("anims", "BoatSwim"), ("boat_id", "3"), ("boat_speed", "1.5"), ("boat_position", "6,0,17"), ("boat_rotation", "0"));
			// Unity's Vector3 == compares approximately, so this waits until the angler sits on
			// the boat's SitPoint after the second BOAT event.
			Assert.True(Until(() => bob.transform.position == bob.BoatObject.GetComponent<ClientBoat>().SitPoint.position, 10));
			Assert.True(bob.BoatObject.GetComponent<ClientBoat>().Anims.GetCurrentAnimatorStateInfo(0).IsName("Swim"));

			// The game's own angler walking is sent to the others.
			Stick(0, 1);
			// The filter skips MOVE events still at the starting position 0,1,-2, so the event
			// found comes from the walk.
			var moved = peer.Receive("MOVE", m => m["position"] != "0,1,-2");
			Stick(0, 0);
			Assert.Equal("Walking", moved["anims"]);
			// A decimal comma would split the position into more than three parts, for example
			// "0,5,1,-2,3".
			Assert.Equal(3, moved["position"].Split(',').Length);
		}
		// Disposing the peer must remove both its angler and its boat.
		Assert.True(Until(() => The<HumanClient>() == null && The<ClientBoat>() == null, 10));
	}

	[Fact]
	public void Job41_ChatSendsTheTypedLineAndShowsArrivalsFadingAndInTheFullChat()
	{
		Online("Anna");
		StartFishing();
		using Peer peer = Join();
		// Waits for the peer's angler, so the peer is known to be in the room before chatting.
		Other();
		Click("ChatButton");
		Assert.True(Shown("FullChat"));
		Assert.False(Shown("ChatNotifications"));
		Program.Set("ChatInput", "hello");
		Click("ChatSendButton");
		var sent = peer.Receive("CHAT");
		Assert.Equal("hello", sent["chat_msg"]);
		Assert.Equal("Anna", sent["name"]);
		// The game's own line shows with its name in bold, closed by a colour tag.
		Assert.True(Until(() => Text("ChatText").Contains("<b>Anna:</b></color> hello"), 10));

		Click("ChatButton");
		// These events carry no name field, yet ChatText below shows each line under the name the
		// peer joined with.
		for (int i = 1; i <= 6; i++) peer.Emit("CHAT", ("chat_msg", "line " + i));
		Assert.True(Until(() => Text("ChatText").Contains("line 6"), 10));
		// After six more lines the first one is gone, so the full chat holds fewer than seven
		// lines.
		Assert.DoesNotContain("hello", Text("ChatText"));
		Assert.Contains("<b>Bob:</b></color> line 1", Text("ChatText"));
		Assert.True(Count("ChatNotification") >= 6);
		// Seven seconds of game time fade out every notification.
		Player.RunSeconds(7);
		Assert.Equal(0, Count("ChatNotification"));
	}

	[Fact]
	public void Job42_AKeptFishOfHalfAKiloIsAnnouncedToTheOthers()
	{
		Online("Anna");
		StartFishing(2, RoachSeed);
		using (Peer peer = Join())
		{
			Cast(new Vector3(0, 0, 12));
			Assert.True(Strike());
			Assert.True(Reel());
			float weight = Angler.CastFish.fish_weight;
			// RoachSeed's fish at lake 2 weighs at least the half kilo that the announcement
			// needs.
			Assert.True(weight >= 0.5f);
			Click("KeepButton");
			var news = peer.Receive("FISH_NOTIFY");
			Assert.Equal("5", news["fish_id"]);
			// Both sides format with two decimals in the current culture.
			Assert.Equal(weight.ToString("F2"), news["fish_weight"]);
			Assert.Equal("Anna", news["name"]);

			peer.Emit("FISH_NOTIFY", ("fish_id", "6"), ("fish_weight", "1.25"));
			Assert.True(Until(() => Count("FishNotification") == 1, 10));
			// The text joins the sender's joined name, the localized fish name and the weight. The
			// image below uses the DE flag sprite.
			Assert.Equal("Bob: " + Lang("FISH_6") + " 1.25 kg", Shown<UnityEngine.UI.Text>("FishNotificationText").text);
			Assert.Equal("DE", Shown<UnityEngine.UI.Image>("FishNotification").sprite.name);
			Player.RunSeconds(7);
			Assert.Equal(0, Count("FishNotification"));
		}
	}

	[Fact]
	public void Job43_TournamentShowsStandingsSendsKeptFishAndPaysTheWinner()
	{
		// This server ends tournaments after 12 s, so the end falls inside the test.
		string server = StartServer("--tournament-seconds 12");
		Program.RegisterScenes(server);
		// A device that writes decimal commas; the server reads and writes dots.
		CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
		PlayerPrefs.SetString("LINES", "0*100;3*300");
		OpenMenu();
		// Opening the menu registers the player; this waits until USER_ID is positive.
		Until(() => PlayerPrefs.GetInt("USER_ID", -1) > 0, 10);
		string name = PlayerPrefs.GetString("USER_NAME");
		// Two rivals: one paid 10 silver and caught a small fish, one paid 1 gold and caught nothing.
		foreach (string fee in new[] { "SILVER", "GOLD" })
		{
			// REGISTER answers with the new id as the first '*'-separated field.
			string rival = Post(server, "LeaderBoard", ("QUERY", "REGISTER")).Split('*')[0];
			Post(server, "Tournament", ("QUERY", "JOIN_TOURNAMENT"), ("USER_ID", rival), ("FEE_TYPE", fee), ("FEE_VALUE", fee == "SILVER" ? "10" : "1"));
			// Only the silver rival posts a fish: fish 1, 0.30 kg, tournament 1, task 0.
			if (fee == "SILVER")
				Post(server, "Tournament", ("QUERY", "SET_CURRENT_TOURNAMENT_FISH"), ("USER_ID", rival), ("TOURNAMENT_ID", "1"), ("FISH_ID", "1"), ("FISH_WEIGHT", "0.30"), ("TASK_ID", "0"));
		}
		Click("TournamentsBtn");
		Until(() => Obj("PanelJoin").activeSelf);
		Click("JoinFreeBtn");
		Until(() => Obj("PanelEnter").activeSelf);
		// The seed is set just before entering, so the first bite at the lake is the seeded fish.
		Player.Seed(RoachSeed);
		Click("EnterTournamentBtn");
		Player.Frames(2);
		Assert.Equal(11, Player.LoadedLevel);

		TournamentScene tournament = The<TournamentScene>();
		// Three participants: the two rivals and the player.
		Assert.True(Until(() => Text("Participants") == "3", 10));
		Assert.Equal(Lang("TASK_0"), Text("Task"));
		Player.Frame();
		// The timer shows under 20 s, which fits a 12-second tournament.
		Assert.Matches("^00:00:[01][0-9]$", Text("TimeLeft"));
		Assert.True(Until(() => Text("Place1Value") == "0.30 kg", 10));
		Game.ChooseLine(3);
		Cast(new Vector3(0, 0, 12));
		Assert.True(Strike());
		Assert.True(Reel());
		float weight = Angler.CastFish.fish_weight;
		Click("KeepButton");
		Assert.True(Until(() => Text("Place1Name") == name, 10));
		// The standings use dots whatever the device culture, for example "0.79 kg" and not "0,79
		// kg".
		Assert.Equal(weight.ToString("F2", CultureInfo.InvariantCulture) + " kg", Text("Place1Value"));
		Assert.Equal(tournament.MyColorList, Get<UnityEngine.UI.Text>("Place1Name").color);
		Assert.Equal(weight, tournament.LastBestFishWeight);

		// At the end (in real time): the results, then the winner's prize (70% of the pools, at least 1 each).
		Player.Paced = true;
		Assert.True(Until(() => Shown("TournamentDone"), 15));
		Player.Paced = false;
		Assert.False(Shown("TournamentPanel"));
		Assert.True(Until(() => Text("Result1Name") == name, 10));
		// The expected weight is rounded to two places and printed again in pl-PL, which drops
		// trailing zeros: 0.795 gives "0,80", then 0.8, then "0,8".
		Assert.Equal(Lang("FISH_5") + " " + Lang("WEIGHT") + " " + float.Parse(weight.ToString("F2")) + " kg", Text("Result1Desc"));
		Click("TournamentDoneOkButton");
		Assert.True(Shown("PrizePanel"));
		Assert.Equal(Lang("WON_CONGRAT_1"), Text("WinerText"));
		// The pools are 10 silver and 1 gold. 70% gives 7 silver and 0.7 gold, which is raised to
		// the minimum of 1.
		Assert.Equal("7", Text("PrizeSilver"));
		Assert.Equal("1", Text("PrizeGold"));
		int silver = PlayerPrefs.GetInt("SILVER_COINS"), gold = PlayerPrefs.GetInt("GOLD_COINS");
		Click("CollectPrizeButton");
		Assert.Equal(silver + 7, PlayerPrefs.GetInt("SILVER_COINS"));
		Assert.Equal(gold + 1, PlayerPrefs.GetInt("GOLD_COINS"));
		// Collecting the prize returns to the menu scene 1.
		Assert.True(Until(() => Player.LoadedLevel == 1, 5));
	}
}
