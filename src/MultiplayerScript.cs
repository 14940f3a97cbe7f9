/*
 * Connects the local player to a Socket.IO room and mirrors the other players, but only when the
 * PlayerPrefs key "MULTIPLAYER" is "ON". Start registers a handler for each server event and
 * starts CalltoServer, which after two seconds finds the local Human, emits USER_CONNECT and sets
 * isClientSendready, the flag that gates most outgoing messages. Each FixedUpdate compares the
 * player's position, rotation, spline rotations and animation with cached values and emits
 * FISHING, MOVE or BOAT. Incoming handlers find a remote player by the GameObject named after its
 * id, read quoted fields through the JsonTo helpers and write them into its HumanClient.
 */
using System.Collections;
using System.Collections.Generic;
using SocketIO;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Globalization;

public class MultiplayerScript : MonoBehaviour {

	/// <summary>
	/// The local player, found once in CalltoServer; every outgoing message reads its transform,
	/// animator or fishing state.
	/// </summary>
	private Human human_object;
	private SocketIOComponent socket;
	
	public bool StaticRoom = true;
	public string room_name = "Tournament";
	
	public string UserName;
	public GameObject[] playerGameObj;
	public GameObject[] BoatsGameObj;
	
	/// <summary>
	/// Gates every sender except SendChatMsg; it is set only after USER_CONNECT is emitted, when
	/// human_object is already assigned, and cleared on quit.
	/// </summary>
	private bool isClientSendready = false;
	
	/// <summary>
	/// The Temp fields hold the previous FixedUpdate's values for change detection. TempAnim starts
	/// empty, which GetHumanAnimationName never returns, so the first step always counts as an
	/// animation change.
	/// </summary>
	Vector3 TempPlayerPosition;
	private float TempRotation = 0f; 
	private float TempSpline1 = 0;
	private float TempSpline2 = 0; 
	string TempAnim = string.Empty;
	
	/// <summary>
	/// Time accumulated while resending FISH_COUGHT for the current catch; reset once isGetFish
	/// turns false.
	/// </summary>
	private float fishSendTime = 0f;
	
	void Start()
	{
		// Nothing is set up unless the stored value is "ON", so in single-player socket stays null
		// and isClientSendready stays false.
		if (PlayerPrefs.GetString("MULTIPLAYER", "OFF") == "ON")
		{	    
			GameObject go = GameObject.Find("SocketIO");
			// GameObject.Find only finds an active object, so an active object named "SocketIO"
			// with a SocketIOComponent must be in the scene.
			socket = go.GetComponent<SocketIOComponent>();
			 
			if (FindObjectOfType<Analitics>() != null)
			{
				FindObjectOfType<Analitics>().LogSelectOption("Play Multiplayer", "Player play with multiplayer", "Player play with multiplayer");
			}
				
			socket.On("USER_CONNECTED", OnUserConnected);
			socket.On("MOVE", onUserMove);
			socket.On("BOAT", onUserBoat);
			socket.On("FISHING", onUserFishing);
			socket.On("FISH_COUGHT", onUserFishCought);
			socket.On("USER_DISCONNECTED", OnUserDisconnected);
			socket.On("ROD_CHANGE", onUserRodChange);
			socket.On("CHAT", onChatRecieve);
			socket.On("FISH_NOTIFY", onFishNotify);
			StartCoroutine("CalltoServer");		
		}
		
	}

	IEnumerator CalltoServer()
	{
		// Only a non-static room takes its name from PlayerPrefs, with "Tournament" as the
		// default.
		if (!StaticRoom)
		{
			room_name = PlayerPrefs.GetString("Room", "Tournament");
		}		
		
		//wait untill camera is ready
		yield return new WaitForSeconds(2f);
		
		human_object = FindObjectOfType<Human>();
		
		Debug.Log("Send message to the server");
		Dictionary<string, string> data = new Dictionary<string,string>();
		data["name"] = PlayerPrefs.GetString("USER_NAME");	
		
		Vector3 position = human_object.transform.position;
		// Invariant culture keeps '.' as the decimal mark, so the commas separate exactly three
		// numbers, which JsonToVecter3 splits back on receivers.
		data["position"] = position.x.ToString(CultureInfo.InvariantCulture) + "," + position.y.ToString(CultureInfo.InvariantCulture) + "," + position.z.ToString(CultureInfo.InvariantCulture);
		
		data["country"] = PlayerPrefs.GetString("COUNTRY", "PL");
		// The key is spelled "humman_type" both here and in OnUserConnected, so the two must
		// change together.
		data["humman_type"] = GetHumanTypeId.ToString();
		data["cloth_id"] = human_object.cloth_id.ToString();
		data["room"] = room_name;
		
		socket.Emit("USER_CONNECT", new JSONObject(data));
		
		// Set only after the emit, so FixedUpdate and the gated senders start once human_object
		// has been assigned.
		isClientSendready = true;
	}
	
	void OnUserConnected (SocketIOEvent obj)
	{	
		Debug.Log("all user born on this client");
		
		// human_type indexes playerGameObj, so an out-of-range value from another client is
		// dropped instead of spawned.
		int human_type = JsonToInt(obj.data.GetField("humman_type").ToString(), "\"");
		
		if (human_type < 0 || human_type >= playerGameObj.Length)
			return;
		
		// Spawned at the prefab's own position; the sender's real position goes through
		// CurrentPosition below.
		GameObject human = (GameObject) Instantiate(playerGameObj[human_type], playerGameObj[human_type].transform.position, Quaternion.identity);
	
		if (human == null)
			return;
		
		HumanClient humanClient = human.GetComponent<HumanClient>();

		humanClient.ClientName = JsonToString(obj.data.GetField("name").ToString(), "\"");
		humanClient.Id = JsonToString(obj.data.GetField("id").ToString(), "\"");
		// The object is named after the server id so that FindHumanClient can locate it with
		// GameObject.Find for every later event.
		human.name = humanClient.Id;
		humanClient.CountryCode = JsonToString(obj.data.GetField("country").ToString(), "\"");
		humanClient.cloth_id = JsonToInt(obj.data.GetField("cloth_id").ToString(), "\"");
		humanClient.client_human_type = human_type;
		humanClient.CurrentPosition = JsonToVecter3(JsonToString(obj.data.GetField("position").ToString(), "\""));
	}
	
	private void onUserRodChange(SocketIOEvent obj)
	{
		GameObject human = FindHumanClient(obj);
		
		if (human == null)
			return;
		
		Debug.Log("on rod change receive " + human.name);
		human.GetComponent<HumanClient>().SetRod(JsonToInt(obj.data.GetField("rodid").ToString(), "\""));
	}
	
	private void onUserMove (SocketIOEvent obj)
	{		
		GameObject human = FindHumanClient(obj);
		
		if (human == null)
			return;
		
		// MOVE carries no fishing data, so the spline rotations and rod bowing set by FISHING are
		// zeroed here.
		human.GetComponent<HumanClient>().CurrentPosition = JsonToVecter3(JsonToString(obj.data.GetField("position").ToString(), "\""));
		human.GetComponent<HumanClient>().Rotation = JsonToFloat(obj.data.GetField("rotation").ToString(), "\"");
		human.GetComponent<HumanClient>().CurrentAnimNamePlay = JsonToString(obj.data.GetField("anims").ToString(), "\"");
		human.GetComponent<HumanClient>().x_spline_human_rot = 0f;
		human.GetComponent<HumanClient>().y_spline_human_rot = 0f;
		human.GetComponent<HumanClient>().CurrentRodBowing = 0;
	}
	
	private void onUserFishing(SocketIOEvent obj)
	{
		GameObject human = FindHumanClient(obj);
		
		if (human == null)
			return;
		
		// FISHING carries the full pose, so the values that MOVE and BOAT zero are all taken from
		// the message here.
		human.GetComponent<HumanClient>().CurrentPosition = JsonToVecter3(JsonToString(obj.data.GetField("position").ToString(), "\""));
		human.GetComponent<HumanClient>().Rotation = JsonToFloat(obj.data.GetField("rotation").ToString(), "\"");
		human.GetComponent<HumanClient>().CurrentRodBowing = JsonToFloat(obj.data.GetField("rod_bowing").ToString(), "\"");
		human.GetComponent<HumanClient>().x_spline_human_rot = JsonToFloat(obj.data.GetField("rot_spline").ToString(), "\"");
		human.GetComponent<HumanClient>().y_spline_human_rot = JsonToFloat(obj.data.GetField("rot_spline_down").ToString(), "\"");
		human.GetComponent<HumanClient>().CurrentAnimNamePlay = JsonToString(obj.data.GetField("anims").ToString(), "\"");
	}
	
	private void onUserBoat (SocketIOEvent obj)
	{
		GameObject human = FindHumanClient(obj);
		
		if (human == null)
			return;
		
		human.GetComponent<HumanClient>().CurrentAnimNamePlay = JsonToString(obj.data.GetField("anims").ToString(), "\"");
		human.GetComponent<HumanClient>().x_spline_human_rot = 0f;
		human.GetComponent<HumanClient>().y_spline_human_rot = 0f;
		human.GetComponent<HumanClient>().CurrentRodBowing = 0;
		human.GetComponent<HumanClient>().Rotation = JsonToFloat(obj.data.GetField("rotation").ToString(), "\"");

		// boat_position uses the same comma-separated form as player positions; all four boat
		// values go to ShowBoat together.
		int boat_id = JsonToInt(obj.data.GetField("boat_id").ToString(), "\"");
		float boat_speed = JsonToFloat(obj.data.GetField("boat_speed").ToString(), "\"");
		Vector3 boat_position = JsonToVecter3(JsonToString(obj.data.GetField("boat_position").ToString(), "\""));
		float boat_rotation = JsonToFloat(obj.data.GetField("boat_rotation").ToString(), "\"");
		
		human.GetComponent<HumanClient>().ShowBoat(boat_id, boat_speed, boat_position, boat_rotation);
		
		Debug.Log("on move boat");
		
	}

	private void onUserFishCought(SocketIOEvent obj)
	{
		Debug.Log("Onfish cought by " + JsonToString(obj.data.GetField("name").ToString(), "\"")+" id:" + obj.data.GetField("fish_id").ToString() + " scale:" + obj.data.GetField("fish_scale").ToString() + " pos: " + obj.data.GetField("fish_position").ToString());
		GameObject human = FindHumanClient(obj);
		
		if (human == null)
			return;
				
		// fish_scale is the single x scale value that OnCommandFishCought sends.
		int fish_id = JsonToInt(obj.data.GetField("fish_id").ToString(), "\"");
		float fish_scale = JsonToFloat(obj.data.GetField("fish_scale").ToString(), "\"");
		Debug.Log("fissh id:" + fish_scale);
		Vector3 fish_pos = JsonToVecter3(JsonToString(obj.data.GetField("fish_position").ToString(), "\""));
		human.GetComponent<HumanClient>().ShowCoughtFish(fish_id, fish_scale, fish_pos);		
		human.GetComponent<HumanClient>().x_spline_human_rot = 0f;
		human.GetComponent<HumanClient>().y_spline_human_rot = 0f;
		human.GetComponent<HumanClient>().CurrentRodBowing = 0f;
	}
	
	private void onChatRecieve(SocketIOEvent obj)
	{
		if (FindObjectOfType<Chat>() != null)
		{
			// The message is dropped when no Chat component is in the scene.
			FindObjectOfType<Chat>().AddChatMessage(JsonToString(obj.data.GetField("name").ToString(), "\""), JsonToString(obj.data.GetField("chat_msg").ToString(), "\""));
		}	
	}
	
	public void SendFishNotyfication(int fish_id, float fish_weight)
	{
		if (!isClientSendready)
		{
			return;
		}
		
		// Catches under 0.5 are not announced; a weight of 1.234 is sent as "1.23".
		if (fish_weight < 0.5f)
		{
			return;
		}
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["fish_id"] = fish_id.ToString();
		data["fish_weight"] = fish_weight.ToString("F2", CultureInfo.InvariantCulture);
		
		socket.Emit("FISH_NOTIFY", new JSONObject(data));
	}
	
	private void onFishNotify(SocketIOEvent obj)
	{
		if (FindObjectOfType<FishNotyfication>() != null)
		{
			string player_name = JsonToString(obj.data.GetField("name").ToString(), "\"");
			string country = JsonToString(obj.data.GetField("country").ToString(), "\"");
			
			int fish_id = JsonToInt(obj.data.GetField("fish_id").ToString(), "\"");
			float fish_weight = JsonToFloat(obj.data.GetField("fish_weight").ToString(), "\"");
			
			FindObjectOfType<FishNotyfication>().AddFishNotyfication(player_name, country, fish_id, fish_weight.ToString());	
		}	
	}
	
	public void SendChatMsg(string msg)
	{
		// Emits without checking isClientSendready, and socket is assigned only in Start when
		// multiplayer is ON.
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["chat_msg"] = msg;
		
		socket.Emit("CHAT", new JSONObject(data));
	}
	
	private int JsonToInt(string target, string s)
	{
		// GetField(...).ToString() yields JSON text with its quotes, such as "\"12\"". Splitting
		// on the quote gives ["", "12", ""], and index 1 is the text between the first two quotes.
		// A value without quotes splits into one element, so [1] throws.
		string[] tempArray = Regex.Split(target, s);		
		return int.Parse(tempArray[1]);
	}
	
	private float JsonToFloat(string target, string s)
	{
		string[] tempArray = Regex.Split(target, s);		
		// Invariant culture matches the senders' formatting, so "0.75" parses as 0.75 under any
		// device locale.
		return float.Parse(tempArray[1], CultureInfo.InvariantCulture);
	}
	
	private string JsonToString(string target, string s)
	{
		string[] tempArray = Regex.Split(target, s);		
		return tempArray[1];
	}	
	
	private Vector3 JsonToVecter3(string target)
	{
	    // "1.5,2,-3" splits into three parts and becomes (1.5, 2, -3); fewer than three parts
	    // throws.
	    string[] tempArray = Regex.Split(target, ",");
		
	    return new Vector3(float.Parse(tempArray[0], CultureInfo.InvariantCulture), float.Parse(tempArray[1], CultureInfo.InvariantCulture), float.Parse(tempArray[2], CultureInfo.InvariantCulture));
	}

	private GameObject FindHumanClient(SocketIOEvent obj)
	{
		// Events for an id with no active object, or for an object without HumanClient, get null,
		// and every caller then returns without acting.
		GameObject human = GameObject.Find(JsonToString(obj.data.GetField("id").ToString(), "\""));
		
		if (human == null || human.GetComponent<HumanClient>() == null)
			return null;
		
		return human;
	}

	private void OnUserDisconnected (SocketIOEvent obj)
	{		
		GameObject human = FindHumanClient(obj);
		
		if (human == null)
			return;
		
		// The caught fish and boat referenced by HumanClient are destroyed first, then the player
		// object itself.
		if (human.GetComponent<HumanClient>().CoughtFish != null)
		{
			Destroy(human.GetComponent<HumanClient>().CoughtFish);
		}
		
		if (human.GetComponent<HumanClient>().BoatObject != null)
		{
			Destroy(human.GetComponent<HumanClient>().BoatObject);
		}
		
		Destroy(human);
	}
	
	void OnApplicationQuit()
	{
		if (isClientSendready)
		{
			// Cleared before emitting so the gated senders and FixedUpdate stop; the analytics
			// entry is logged only if the client had connected.
			isClientSendready = false;
			Debug.Log("disconect");
			socket.Emit("disconnect");
			
			if (FindObjectOfType<Analitics>() != null)
			{
				FindObjectOfType<Analitics>().LogSelectOption("Force Quit Multiplayer", "Player Force Quit multiplayer", "Player Force Quit multiplayer");
			}
		}
	}
	
	public void QuitMultiplayer()
	{
		// Same as the quit path without the analytics entry; afterwards every gated sender returns
		// early.
		if (isClientSendready)
		{
			Debug.Log("disconect");
			socket.Emit("disconnect");
			isClientSendready = false;	
		}
	}

	private void OnCommandMove()
	{
		if (!isClientSendready)
			return;
		
		Dictionary<string, string> data = new Dictionary<string, string>();
				
		Vector3 position = human_object.transform.position;
		data["position"] = position.x.ToString(CultureInfo.InvariantCulture) + "," + position.y.ToString(CultureInfo.InvariantCulture) + "," + position.z.ToString(CultureInfo.InvariantCulture);		
		data["rotation"] = human_object.transform.localEulerAngles.y.ToString(CultureInfo.InvariantCulture);
		data["anims"] = GetHumanAnimationName();
	
		socket.Emit("MOVE", new JSONObject(data));	
	}
	
	private void OnCommandFishing()
	{
		if (!isClientSendready)
			return;
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		
		// The rod bowing comes from the Rod component on the current rod model reached through
		// MainGameScript.
		data["rod_bowing"] = FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().bowing.ToString(CultureInfo.InvariantCulture);
		data["rot_spline"] = human_object.x_spline_human_rot.ToString(CultureInfo.InvariantCulture);
		data["rot_spline_down"] = human_object.y_spline_human_rot.ToString(CultureInfo.InvariantCulture);
		data["anims"] = GetHumanAnimationName();
		Vector3 position = human_object.transform.position;
		data["position"] = position.x.ToString(CultureInfo.InvariantCulture) + "," + position.y.ToString(CultureInfo.InvariantCulture) + "," + position.z.ToString(CultureInfo.InvariantCulture);		
		data["rotation"] = human_object.transform.localEulerAngles.y.ToString(CultureInfo.InvariantCulture);
		
		socket.Emit("FISHING", new JSONObject(data));
	}
	
	private void OnCommandFishCought()
	{
		if (!isClientSendready)
			return;
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["fish_id"] = human_object.CastFish.FishID.ToString();
		// Only the x component of the fish's scale is sent.
		data["fish_scale"] = human_object.CastFish.FishObject.transform.localScale.x.ToString(CultureInfo.InvariantCulture);		
		data["fish_position"] = human_object.CastFish.FishObject.transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + human_object.CastFish.FishObject.transform.position.y.ToString(CultureInfo.InvariantCulture) + "," +human_object.CastFish.FishObject.transform.position.z.ToString(CultureInfo.InvariantCulture);
		data["anims"] = GetHumanAnimationName();
		
		socket.Emit("FISH_COUGHT", new JSONObject(data));
	}
	
	private void OnCommandBoatMove()
	{
		if (!isClientSendready)
			return;
		
		Dictionary<string, string> data = new Dictionary<string, string>();		
		data["rotation"] = human_object.transform.localEulerAngles.y.ToString(CultureInfo.InvariantCulture);
		data["anims"] = GetHumanAnimationName();
		// Boat messages carry the boat's own position, rotation and speed, with no player
		// position.
		data["boat_id"] = FindObjectOfType<Boat>().ClientBoatID.ToString();
		data["boat_position"] = FindObjectOfType<Boat>().transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + FindObjectOfType<Boat>().transform.position.y.ToString(CultureInfo.InvariantCulture) + "," +FindObjectOfType<Boat>().transform.position.z.ToString(CultureInfo.InvariantCulture);
		data["boat_rotation"] = FindObjectOfType<Boat>().transform.localEulerAngles.y.ToString(CultureInfo.InvariantCulture);
		data["boat_speed"] = FindObjectOfType<Boat>().speed.ToString(CultureInfo.InvariantCulture);
		
		socket.Emit("BOAT", new JSONObject(data));
	}

	public void OnCommandChangeRod(int rod_id)
	{
		if (!isClientSendready)
			return;
		
		Dictionary<string, string> data = new Dictionary<string, string>();		
		data["rodid"] = rod_id.ToString();
		
		socket.Emit("ROD_CHANGE", new JSONObject(data));
		Debug.Log("on rod change comannd");
	}
	
	private void FixedUpdate()
	{	
		if (isClientSendready)
		{
			bool isMove = false, isRotation = false;
			
			bool isSpline = false, isSplineDown = false; 
	
			// While isRolling stays true, the fishing branch below fires on every fixed step as
			// long as the line is thrown.
			bool isFishing = human_object.isRolling;
			
			
			bool isAnimChange = false;
			if (TempAnim != GetHumanAnimationName())
			{
				isAnimChange = true;
			}		
			
			if (TempPlayerPosition != human_object.transform.position)
			{
				isMove = true;
			}				
				
			if (TempRotation != human_object.transform.localEulerAngles.y)
			{
				isRotation = true;
			}	
			
			if (TempSpline1 != human_object.x_spline_human_rot)
			{
				isSpline = true;
			}
			
			if (TempSpline2 != human_object.y_spline_human_rot)
			{
				isSplineDown = true;
			}
				
			// The cache is refreshed before any emit, so each change is reported on the step it is
			// first seen.
			TempPlayerPosition = human_object.transform.position;
			TempRotation = human_object.transform.localEulerAngles.y; 
			TempSpline1 = human_object.x_spline_human_rot;
			TempSpline2 = human_object.y_spline_human_rot; 
			TempAnim = GetHumanAnimationName();
				
			// Fishing takes priority: while the line is thrown, a spline, rolling or animation
			// change sends FISHING and no movement message goes out that step.
			if (human_object.isTrowed && (isSpline || isSplineDown || isFishing || isAnimChange))
			{
				OnCommandFishing();		
			}
			else if(isMove || isRotation)
			{
				// Any Boat in the scene switches movement reports from MOVE to BOAT.
				if (FindObjectOfType<Boat>() == null)
				{
					OnCommandMove();
				}
				else
				{
					OnCommandBoatMove();	
				}
			}
			
			//after getting the fish keep sending it for 3 seconds so the clients update their anims
			if (human_object.isGetFish && fishSendTime < 3f)
			{
				// In FixedUpdate Time.deltaTime is the fixed step, so with 0.02 s steps
				// FISH_COUGHT is resent about 150 times over the 3 seconds.
				fishSendTime += Time.deltaTime;
				OnCommandFishCought();
			}
			
			// Reset only when isGetFish ends, so the next catch gets its own 3-second window.
			if (!human_object.isGetFish && fishSendTime > 0f)
			{
				fishSendTime = 0f;
			}
			
			
			// An animation change always emits FISHING, even when the branch above already sent
			// one this step.
			if (isAnimChange)
			{
				OnCommandFishing();
			}
		}
	}
	
	private string GetHumanAnimationName()
	{
		// Checks base layer 0 against the known state names in order and returns the first match,
		// with "Stand" for any other state. The result is both the sent anims field and the value
		// TempAnim tracks.
		if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("Walking"))
		{
			return "Walking";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("roll"))
		{
			return "roll";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("roll_free"))
		{
			return "roll_free";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("Trow_far"))
		{
			return "Trow_far";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("Trow_near"))
		{
			return "Trow_near";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("Stand_fish"))
		{
			return "Stand_fish";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("getfish"))
		{
			return "getfish";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("Cast"))
		{
			return "Cast";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("getfish 0"))
		{
			return "getfish 0";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("BoatSwim"))
		{
			return "BoatSwim";
		}
		else if (human_object.Anims.GetCurrentAnimatorStateInfo(0).IsName("MotoBoatSwim"))
		{
			return "MotoBoatSwim";
		}
		else
		{
			return "Stand";	
		}
	}
	
	/// <summary>
	/// "ALEX" gives 0, "MARIETTA" gives 1, and any other or missing value gives 0; receivers use it
	/// as the playerGameObj index.
	/// </summary>
	private byte GetHumanTypeId 
	{
		get
		{
			if (PlayerPrefs.GetString("HUMAN") == "ALEX")
			{
				return 0;
			}
			
			if (PlayerPrefs.GetString("HUMAN") == "MARIETTA")
			{
				return 1;
			}
			
			return 0;
		}
	}
}
