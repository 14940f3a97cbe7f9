/*
 * Runs one fishing session in a Unity scene. It loads the player's owned gear from PlayerPrefs
 * strings and equips the chosen rod, line, hook, float, lure and fishing place, then each frame
 * updates the bite indicator, the choose panel and the footer texts. FixedUpdate rolls for a bite
 * through BraniaControler, which sets IsBranie, TimeToCast, CastFish_id and weight_random; a
 * strong joystick pull during the countdown calls GetingTakeFish to build the caught fish on the
 * Human. KeepFish or ReleaseFish then writes rewards, records and ad counters, and RestoreFish
 * resets the Human for the next cast. Most other objects (Human, Store, PanelInfo) are looked up
 * with FindObjectOfType at each use, so they must exist and be active in the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Globalization;
public class MainGameScript : MonoBehaviour {
	public Text DebugText;
	public bool IsMobile;
	public GameObject CameraButton;


	/// <summary>
	/// Index 0 is activated for Alex and index 1 for Marietta by SetHumanType, so the array needs
	/// at least two entries.
	/// </summary>
	public GameObject[] Humans;
	public GameObject Joystick;
	/// <summary>
	/// Spin bite indicator panel; its child SpinNavigationWindowFish is moved along y between about
	/// -55 and 55 by ViewSpinnNavigation and turned red by FixedUpdate during a bite.
	/// </summary>
	public GameObject SpinNavigationWindow;
	public GameObject SpinNavigationWindowFish;
	/// <summary>
	/// Float bite indicator panel; the float image in FloatNavigationWindowFloat bobs, tilts and
	/// sinks to show the idle, reeling and bite states.
	/// </summary>
	public GameObject FloatNavigationWindow;
	public GameObject FloatNavigationWindowFloat;
	/// <summary>
	/// Leader object shown only for float-type baits; Update and ChooseLure toggle it, and
	/// ChooseFloat loads the float model into its Przypon component.
	/// </summary>
	public GameObject LurePrzypon;
	public Text FishTakeText;
	public GameObject FishCutOutText;
	/// <summary>
	/// Leaderboard endpoint that CheckSetGlobalFishRecord posts catches to.
	/// </summary>
	public string url = "http://www.fishing-server.example/GoFishing3DTheRealFishing/LeaderBoard/connector.php";
	/// <summary>
	/// Set by ViewSpinnNavigation only while the indicator sits inside (-40, 40) during reeling;
	/// FixedUpdate rolls for spin bites only while it is true.
	/// </summary>
	public bool IsSpinnFishUnblock;
	/// <summary>
	/// True during a bite window: FixedUpdate counts TimeToCast down, and a joystick pull above 1.5
	/// lands the fish through GetingTakeFish.
	/// </summary>
	public bool IsBranie;//BRANIE RYBY
	/// <summary>
	/// When set, Update grows the lost-fish text each frame and clears this flag once the text
	/// reaches size 100.
	/// </summary>
	public bool FishCutOut; //CZY RYBA ZERWAŁA EVENT
	/// <summary>
	/// Seconds left in the current bite, drawn from the fish's CastTime range; ViewFloatNavigation
	/// also uses it to decide how deep the float sinks.
	/// </summary>
	public float TimeToCast;// TIMER ABY RYBA ZOSTAŁA GWOZDZIOWA
	/// <summary>
	/// Id of the fish that is biting, set by BraniaControler and read by GetingTakeFish and by the
	/// share picture lookup.
	/// </summary>
	private int CastFish_id;
    public Human_type CurrentHuman = Human_type.Alex;

    public enum Human_type { Alex = 1, Marietta = 2 };

	/// <summary>
	/// DANE LOKACJI
	/// </summary>

	[System.Serializable]
	public class FishesData{
		public int Id;
		/// <summary>
		/// Weights.x and Weights.y are the low and high weight bounds; BraniaControler scales both
		/// by the lure's fish_weight_percent before GetingTakeFish draws a weight between them.
		/// </summary>
		public Vector2 Weights;
	}

	/// <summary>
	/// Fish that can bite anywhere in this location; BraniaControler searches this list first.
	/// </summary>
	public FishesData[] FishData;
	/// <summary>
	/// Fish belonging to the zone the player is in; CheckFishZonesAndAddFishes fills and empties it
	/// from Update, and BraniaControler checks it after FishData.
	/// </summary>
	public FishesData[] FishZoneData;

	/// <summary>
	/// DANE GRACZA
	/// </summary>

	#region RODS
	[System.Serializable]
	public class Rods
	{
		public string name_pl;
		public string name_en;
		public int Id;
		public GameObject Model;
		public Sprite Icon;
		public float RangeTrow = 50f;
	}

	/// <summary>
	/// Owned rods, rebuilt by GetPlayersItems("RODS"); ChooseRod searches it by Id.
	/// </summary>
	public Rods[] PlayerRods;
	#endregion

	#region Lines
	[System.Serializable]
	public class Lines
	{
		public string name_pl;
		public string name_en;
		public int Id;
		public Sprite Icon;
		public float Line_strength_max = 0.1f;
		public float diameter = 0.12f;
		/// <summary>
		/// A value of -1 leaves the length label blank in ChooseLine; any other value is shown in
		/// metres.
		/// </summary>
		public int lenght = 100;
	}

	/// <summary>
	/// Owned lines, rebuilt by GetPlayersItems("LINES") with the stored length after each id.
	/// </summary>
	public Lines[] PlayerLines;

	#endregion

	#region Lures/Baits
	[System.Serializable]
	public class LuresBalts
	{
		public string name_pl;
		public string name_en;
		public int Id;
		public enum Type {float_type = 1, spinn_type = 2};
		public Type type = Type.spinn_type;
		/// <summary>
		/// ChooseLure shows no count text for -1; GetPlayersItems fills this from the number stored
		/// after the id.
		/// </summary>
		public int quantity = -1;
		public float Weight;
		/// <summary>
		/// Subtracted from the upper bound of the bite roll in BraniaControler, so a higher value
		/// makes the winning number 9 more likely.
		/// </summary>
		public int Skutecznosc = 1;
		public GameObject Model;
		public int[] FishesID;
		/// <summary>
		/// Fraction added to both weight bounds of a biting fish: with 0.2, bounds (1, 3) become
		/// (1.2, 3.6).
		/// </summary>
		public float fish_weight_percent; 
		public Sprite Icon;
		public Material Texture_balt;
	}
	/// <summary>
	/// Owned lures and baits, rebuilt by GetPlayersItems("LURES").
	/// </summary>
	public LuresBalts[] PlayerLures;
	/// <summary>
	/// The equipped lure; its type decides which navigation view, bite roll and leader visibility
	/// Update and FixedUpdate use.
	/// </summary>
	public LuresBalts PlayerCurrentLure;
	#endregion

	#region floats
	[System.Serializable]
	public class Floats{
		public string name_pl;
		public string name_en;
		public int Id;
		public GameObject Model;
		public Sprite Icon;
	}
	[System.Serializable]
	public class Hooks{
		public string name_pl;
		public string name_en;
		public int Id;
		public Sprite Icon;
		/// <summary>
		/// For float baits GetingTakeFish widens the weight bounds by 30 percent of this value.
		/// </summary>
		public float Hook_strength_max = 0.1f;
		/// <summary>
		/// Multiplied by 300 and added to the upper bound of the float bite roll, so a size 12 hook
		/// adds 3600 and makes float bites rarer.
		/// </summary>
		public float size = 12f;
		public int quantity = 3;
	}
	public Floats[] PlayerFloats;

	public Floats PlayerCurrentFloat;
	/// <summary>
	/// Its Model is the rod spawned in the scene; BraniaControler reads the Rod component on that
	/// model, so a rod must be chosen before bites are rolled.
	/// </summary>
	public Rods CurrentRod;
	public Lines CurrentLine;
	public Hooks[] PlayerHooks;
	public Hooks CurrentHook;
	#endregion

	#region Boat
	[System.Serializable]
	public class Boat_c{
		public Sprite Icon;
		public GameObject Model;
        /// <summary>
        /// The spawned boat; null means the player is at a shore place, and ChoosePlace destroys it
        /// when switching back to one.
        /// </summary>
        public GameObject Model_instance;
	}

	/// <summary>
	/// Boat set from the OTHERS pref by GetPlayerOthers; Model is the prefab and Model_instance the
	/// spawned copy.
	/// </summary>
	public Boat_c CurrentBoat;

	#endregion
	/// <summary>
	/// Index of the chosen shore place, or 5 once the boat is chosen.
	/// </summary>
	public int CurrentPlace;

    public enum Place_fisshing { Place_1 = 1,Boat };
    public Place_fisshing Place = Place_fisshing.Place_1;

	public GameObject ChoosePanel;

	public Text LevelFooter,ExpFooter,SilverCoinsFooter,GoldCoinsFooter;
    public Text FishName, FishWeight, ExpGained,CoinsGained;
    public GameObject FishCoinsImage;
    public GameObject NoAdsBtn;
    public GameObject ShareFishBtn;

    public GameObject FishRecordInfoPanel;

    /// <summary>
    /// Counts kept and released fish since the last ad; ShowAdds resets it to zero.
    /// </summary>
    public int FishCoughtCounterAds;
    public GameObject AdPanel;
    /// <summary>
    /// Starts the in-app purchase of the no_ads product and logs the press when an Analitics object
    /// is present; the NO_ADS pref read by Update is not written here.
    /// </summary>
    public void RemoveAds()
    {
        GoogleIABAndroid.Instance().Purchase("no_ads", "Consumable_ManuallyConsume");

        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Remove Ads From Location", "Remove Ads From Location Press", "Remove Ads From Location Press button");
        }
    }

    /// <summary>
    /// Builds a localized caption from the shown fish name and weight, picks a picture name from
    /// CastFish_id and posts a feed story when logged in; otherwise it starts a login and
    /// AuthCallbackShareLogin calls this method again.
    /// </summary>
    public void ShareFishOnFacebook()
    {

        string TitleTxt = LanguageManager.Instance.GetText("SHARE_FISH") + "\n" + FishName.text + " " + FishWeight.text;
        // Fallback picture name for ids outside 0 to 24.
        string Image = @"Gf3dIcon.png";

        switch (CastFish_id)
        {
            case 0: Image = @"Okon.jpg"; break;
            case 1: Image = @"Ploc.jpg"; break;
            case 2: Image = @"Karas.jpg"; break;
            case 3: Image = @"Ukleja.jpg"; break;
            case 4: Image = @"Karp.jpg"; break;
            case 5: Image = @"Szczupak.jpg"; break;
            case 6: Image = @"Leszcz.jpg"; break;
            case 7: Image = @"Klen.jpg"; break;
            case 8: Image = @"Brzana.jpg"; break;
            case 9: Image = @"Sandacz.jpg"; break;
            case 10: Image = @"Amur.jpg"; break;
            case 11: Image = @"Sum.jpg"; break;
            case 12: Image = @"Sumik.jpg"; break;
            case 13: Image = @"Jazgarz.jpg"; break;
            case 14: Image = @"Wegorz.jpg"; break;
            case 15: Image = @"Jaz.jpg"; break;
            case 16: Image = @"Lin.jpg"; break;
            case 17: Image = @"Tolpyga.jpg";break;
            case 18: Image = @"Pstrag.jpg"; break;
            case 19: Image = @"Mietus.jpg"; break;
            case 20: Image = @"Losos.jpg"; break;
            case 21: Image = @"Lipien.jpg"; break;
            case 22: Image = @"Jesiotr.jpg"; break;
            case 23: Image = @"Bolen.jpg"; break;
            case 24: Image = @"Pirania.jpg"; break;
        }
        if (FB.IsLoggedIn)
        {
            FB.Feed(
                linkCaption: "GoFishing3D The Real Fishing - Get in on Google play",
                picture: "http://fishing-server.example/GoFishing3DTheRealFishing/" + Image,
                link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
                linkName: TitleTxt
                );
        }
        else
        {
            FB.Login("publish_actions,public_profile,email,user_friends", AuthCallbackShareLogin);
        }

        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Share Fish on Facebook Button", "Share Fish on Facebook Button", "Share Fish on Facebook press Button");
        }
    }
    /// <summary>
    /// Retries the share only after a successful login, so a failed or cancelled login ends with a
    /// log line instead of another login prompt.
    /// </summary>
    void AuthCallbackShareLogin(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
            ShareFishOnFacebook();
        }
        else
        {
            Debug.Log("FB login fail");
        }
    }

	#region REKORDY RYB
    /// <summary>
    /// Reports whether the RECORDS pref already holds an entry for this fish. RECORDS is a list of
    /// id*weight pairs joined by ';', for example "3*1.5;5*4.2", and only the id before '*' is
    /// compared here.
    /// </summary>
    private bool CheckIsFishRecord(int fish_id)
    {
        string records = PlayerPrefs.GetString("RECORDS", string.Empty);
        Debug.Log(records);
        if (records == string.Empty)
        {
            return false;
        }

        string[] data1 = records.Split(';');
        for (int i = 0; i < data1.Length; i++)
        {
            string[] data2 = data1[i].Split('*');
            if (int.Parse(data2[0]) == fish_id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Decides whether to announce a record beaten against the Store catalog: true only when the
    /// weight exceeds that fish's Weights.y and no saved entry for the fish is already at or above
    /// Weights.y. With Weights.y 5, a 6 kg catch returns true the first time and false once 6 is
    /// saved. Ids absent from the Store return false.
    /// </summary>
    private bool CheckGameFishRecord(int fish_id, float fish_weight)
    {
        string records = PlayerPrefs.GetString("RECORDS", string.Empty);
        for (int j = 0; j < FindObjectOfType<Store>().GameFish.Length; j++)
        {
            if (FindObjectOfType<Store>().GameFish[j].Id == fish_id)
            {
                if ( FindObjectOfType<Store>().GameFish[j].Weights.y < fish_weight)
                {
                    if (records == string.Empty)
                    {
                        return true;
                    }

                    string[] data1 = records.Split(';');
                    for (int i = 0; i < data1.Length; i++)
                    {
                        string[] data2 = data1[i].Split('*');
                        if (int.Parse(data2[0]) == fish_id)
                        {
                           if (float.Parse(data2[1]) >= FindObjectOfType<Store>().GameFish[j].Weights.y)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Posts the catch to the leaderboard server, but only for the listed fish ids; any other id
    /// ends the coroutine at once. A reply of IS_BEAT_RECORD opens the record panel and adds 25
    /// silver coins, while errors, ERROR and empty replies are only logged.
    /// </summary>
    IEnumerator CheckSetGlobalFishRecord(int fish_id, float fish_weight)
    {
        switch (fish_id)
        {
            case 0:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 14:
            case 15:
            case 16:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
                WWWForm form = new WWWForm();
                form.AddField("QUERY", "SET_FISHRECORDS");
                form.AddField("FISH_ID", fish_id.ToString());
                // Invariant culture keeps a dot as the decimal separator whatever the device
                // language is.
                form.AddField("FISH_WEIGHT", fish_weight.ToString(CultureInfo.InvariantCulture));
                // -1 is sent when no USER_ID has been stored.
                form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1));

                WWW download = new WWW(url, form);

                yield return download;

                if (!string.IsNullOrEmpty(download.error))
                {
                    print("Error downloading: " + download.error);
                }
                else
                {
                    Debug.Log(download.text);
                    if (download.text != "ERROR" && download.text != string.Empty)
                    {
                        if (download.text == "IS_BEAT_RECORD")
                        {
                            FishRecordInfoPanel.SetActive(true);

                            int new_cash = PlayerPrefs.GetInt("SILVER_COINS", 0) + 25;
                            PlayerPrefs.SetInt("SILVER_COINS", new_cash);
                            RefreshFooter();

                            // pokaz ze rekord padł
                        }
                    }
                    else
                    {
                        Debug.Log(download.text + " get fish records");
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Updates the local best weight for a fish after starting the server check and announcing a
    /// beaten catalog record. The RECORDS pref gets a first entry when empty, an appended entry for
    /// a fish not yet listed, or an in-place replacement only when the new weight is heavier; a
    /// lighter catch leaves it unchanged.
    /// </summary>
    private void AddFishRecords(int fish_id, float fish_weight)
    {
        string records = PlayerPrefs.GetString("RECORDS", string.Empty);

        string new_record = fish_id.ToString() + "*" + fish_weight.ToString();
        // próba wysłania do serwera
        StartCoroutine(CheckSetGlobalFishRecord(fish_id, fish_weight));
        

        if(CheckGameFishRecord(fish_id,fish_weight))
        {
            // sprawdz językową rybę
            string fish_language = string.Empty;
            // The loop keeps the last matching Store entry and leaves the name empty when none
            // matches.
            for(int i = 0; i <FindObjectOfType<Store>().GameFish.Length; i++)
            {
                if(FindObjectOfType<Store>().GameFish[i].Id == fish_id)
                {
                    fish_language = LanguageManager.Instance.GetText(FindObjectOfType<Store>().GameFish[i].LanguageKey);
                }
            }
            //pokaż info że rekord jest padł
            FindObjectOfType<PanelInfo>().ShowFishBeatRecord(fish_language);
            // zwierszamy gobalną liczbę rekordów
            PlayerPrefs.SetInt("TOTAL_RECORDS", PlayerPrefs.GetInt("TOTAL_RECORDS", 0) + 1);
        }


        // pierwszy wpis jeżeli pusto
        if(records == string.Empty)
        {
            PlayerPrefs.SetString("RECORDS", new_record);
            return;
        }

        // sprawdza czy dana ryba juz nie ma jakis zapisanych rekordou
        if (!CheckIsFishRecord(fish_id))
        {
            records = records + ';' + new_record;
            PlayerPrefs.SetString("RECORDS", records);
            return;
        }

        // zmienia rekord jeżeli rekord jest mniejszy niż zapisany
        string[] data1 = records.Split(';');
        for (int i = 0; i < data1.Length; i++)
        {
            string[] data2 = data1[i].Split('*');
            if(int.Parse(data2[0]) == fish_id && float.Parse(data2[1]) < fish_weight)
            {
                data1[i] = fish_id.ToString() + "*" + fish_weight.ToString();
                PlayerPrefs.SetString("RECORDS", string.Join(";", data1));
                return;
            }
        }

    }
	#endregion

	/// <summary>
	/// Returns the first BoatSpawn-tagged point with no ClientBoat within 10 units. When every
	/// point is taken it falls back to the last one tested, and with no tagged points at all it
	/// uses LocationSetting.BoatPoint.
	/// </summary>
	Transform GetBoatSpawnPlace(){ // ścieżka do lodki

		GameObject[] SpawnPlaces = GameObject.FindGameObjectsWithTag("BoatSpawn");
        ClientBoat[] ClientBoats = FindObjectsOfType<ClientBoat>();

        bool IsGood = true;
        Transform SpawnPointT = FindObjectOfType<LocationSetting>().BoatPoint;
        


        for (int i = 0; i < SpawnPlaces.Length; i++)
        {

            IsGood = true;
             SpawnPointT = SpawnPlaces[i].transform;
            for (int a = 0; a < ClientBoats.Length; a++)
            {
                if (Vector3.Distance(SpawnPlaces[i].transform.position, ClientBoats[a].transform.position) < 10)
                {
                    IsGood = false;
                    break;
                }
            }
            if(IsGood)
            {
                return SpawnPointT;
            }
        }
		return SpawnPointT;
	}

	/// <summary>
	/// Does nothing while a boat instance exists, so repeated taps spawn one boat. Otherwise it
	/// spawns the boat, places the Human at the Boat's FishingPoint, or at HumanPoint when that is
	/// missing, updates the place button icon and records place 5.
	/// </summary>
	public void ChoosePlaceIsBoat(){ // wybieranie miejsca z listy na łódce
		Transform SpawnPointT = GetBoatSpawnPlace();
        if (CurrentBoat.Model_instance == null)
        {
            CurrentBoat.Model_instance = (GameObject)Instantiate(CurrentBoat.Model, SpawnPointT.position, SpawnPointT.rotation);
            if (FindObjectOfType<Boat>().FishingPoint != null)
            {
               
               
                FindObjectOfType<Human>().transform.position = FindObjectOfType<Boat>().FishingPoint.position;
                FindObjectOfType<Human>().transform.rotation = FindObjectOfType<Boat>().FishingPoint.rotation;
            }
            else
            {
               
                FindObjectOfType<Human>().transform.position = FindObjectOfType<Boat>().HumanPoint.position;
                FindObjectOfType<Human>().transform.rotation = FindObjectOfType<Boat>().HumanPoint.rotation;
            }
            GetComponent<ChoosePanelControl>().CurrentLocation_BTN.GetComponent<chooseItemBtn>().Icon.sprite = CurrentBoat.Icon;
            CurrentPlace = 5;

            Place = Place_fisshing.Boat;
        }
	}

	/// <summary>
	/// Moves the Human to the id-th PlacePoint of LocationSetting, shows that place's icon and
	/// removes any spawned boat; id must be a valid index into both PlacePoint and LocationsIcon.
	/// </summary>
	public void ChoosePlace(int id){
		Transform PlacePointT = FindObjectOfType<LocationSetting>().PlacePoint[id].transform;
		if(PlacePointT != null){
			FindObjectOfType<Human>().transform.position = PlacePointT.position;
			FindObjectOfType<Human>().transform.rotation = PlacePointT.rotation;
			GetComponent<ChoosePanelControl>().CurrentLocation_BTN.GetComponent<chooseItemBtn>().Icon.sprite = FindObjectOfType<LocationSetting>().LocationsIcon[id];
			CurrentPlace = id;
            Place = Place_fisshing.Place_1;
            if(CurrentBoat.Model_instance != null)
            {
                // DestroyImmediate removes the boat within this frame, so the null check in
                // ChoosePlaceIsBoat sees it gone straight away.
                DestroyImmediate(CurrentBoat.Model_instance);
            }
		}
	}

	#region Choose collection
	/// <summary>
	/// Swaps the equipped rod for the owned one with this id: the previous model is destroyed, the
	/// new one is spawned at this object's position with the prefab's rotation, and the listed
	/// fields are copied into CurrentRod. Every matching entry is applied, so with duplicate ids
	/// the last one wins.
	/// </summary>
	public void ChooseRod(int id){
		for(int i =0; i<PlayerRods.Length; i++){
			if(PlayerRods[i].Id == id){
				if(CurrentRod.Model != null){
					Destroy(CurrentRod.Model);
				}
				CurrentRod.Model = (GameObject)Instantiate(PlayerRods[i].Model,transform.position,PlayerRods[i].Model.transform.rotation);
				CurrentRod.RangeTrow = PlayerRods[i].RangeTrow;
				CurrentRod.Id = PlayerRods[i].Id;
				CurrentRod.name_en = PlayerRods[i].name_en;
                CurrentRod.name_pl = PlayerRods[i].name_pl;
				CurrentRod.Icon =PlayerRods[i].Icon;
				GetComponent<ChoosePanelControl>().CurrentRod_BTN.GetComponent<chooseItemBtn>().Icon.sprite = CurrentRod.Icon;
				// Re-points the line's ninth point to the object currently named LinePointEnd
				// after the rod swap.
				FindObjectOfType<LineRod>().LinePoints[8] = GameObject.Find("LinePointEnd").transform;
                if(FindObjectOfType<MultiplayerScript>() != null)
                {
                    // Sends the new rod id to other players when a multiplayer script is in the
                    // scene.
                    FindObjectOfType<MultiplayerScript>().OnCommandChangeRod(CurrentRod.Id);
                }
			}
		}
	}
	/// <summary>
	/// Copies the chosen line into CurrentLine and pushes its strength limit to
	/// Human.Line_strength_max; the button shows the length in metres, blank for -1, and the
	/// diameter.
	/// </summary>
	public void ChooseLine(int id){
		for(int i =0; i<PlayerLines.Length; i++){
			if(PlayerLines[i].Id == id){
				CurrentLine.lenght = PlayerLines[i].lenght;
				CurrentLine.Id = PlayerLines[i].Id;
				CurrentLine.name_en = PlayerLines[i].name_en;
				CurrentLine.name_pl = PlayerLines[i].name_pl;
				CurrentLine.Line_strength_max = PlayerLines[i].Line_strength_max;
				CurrentLine.Icon = PlayerLines[i].Icon;
				CurrentLine.diameter = PlayerLines[i].diameter;
				FindObjectOfType<Human>().Line_strength_max = CurrentLine.Line_strength_max;
				GetComponent<ChoosePanelControl>().CurrentLine_BTN.GetComponent<chooseItemBtn>().Icon.sprite = CurrentLine.Icon;
				if(CurrentLine.lenght == -1){
					GetComponent<ChoosePanelControl>().CurrentLine_BTN.GetComponent<chooseItemBtn>().TextCount.text = "";
				}else{
					GetComponent<ChoosePanelControl>().CurrentLine_BTN.GetComponent<chooseItemBtn>().TextCount.text = CurrentLine.lenght.ToString() +"m";
				}
				GetComponent<ChoosePanelControl>().CurrentLine_BTN.GetComponent<chooseItemBtn>().TextSize.text = CurrentLine.diameter.ToString();
		
			}
		}
	}
	/// <summary>
	/// Copies the chosen hook into CurrentHook, whose size and Hook_strength_max later shape the
	/// float bite chance and fish weight; the button shows its quantity, blank for -1, and its
	/// size.
	/// </summary>
	public void ChooseHook(int id){
		for(int i =0; i<PlayerHooks.Length; i++){
			if(PlayerHooks[i].Id == id){
				CurrentHook.Id = PlayerHooks[i].Id;
				CurrentHook.name_en = PlayerHooks[i].name_en;
				CurrentHook.name_pl = PlayerHooks[i].name_pl;
				CurrentHook.Hook_strength_max = PlayerHooks[i].Hook_strength_max;
				CurrentHook.quantity = PlayerHooks[i].quantity;
				CurrentHook.size = PlayerHooks[i].size;
				if(CurrentHook.quantity == -1){
					GetComponent<ChoosePanelControl>().CurrentHook_BTN.GetComponent<chooseItemBtn>().TextCount.text = "";
				}else{
					GetComponent<ChoosePanelControl>().CurrentHook_BTN.GetComponent<chooseItemBtn>().TextCount.text = CurrentHook.quantity.ToString();
				}
				GetComponent<ChoosePanelControl>().CurrentHook_BTN.GetComponent<chooseItemBtn>().TextSize.text = CurrentHook.size.ToString();
				
			}
		}
	}
	/// <summary>
	/// Copies the chosen float and hands its model prefab to the leader's Przypon component for
	/// display.
	/// </summary>
	public void ChooseFloat(int id){
		for(int i =0; i<PlayerFloats.Length; i++){
			if(PlayerFloats[i].Id == id){
				PlayerCurrentFloat.name_en = PlayerFloats[i].name_en;
				PlayerCurrentFloat.name_pl = PlayerFloats[i].name_pl;
				PlayerCurrentFloat.Icon = PlayerFloats[i].Icon;
				PlayerCurrentFloat.Id = PlayerFloats[i].Id;
				GetComponent<ChoosePanelControl>().CurrentFloat_BTN.GetComponent<chooseItemBtn>().Icon.sprite = PlayerCurrentFloat.Icon;
				PlayerCurrentFloat.Model = PlayerFloats[i].Model;
				LurePrzypon.GetComponent<Przypon>().LoadFloatModel(PlayerCurrentFloat.Model);
			}
		}
	}
	/// <summary>
	/// Equips a bait or lure by id. Float baits show the leader and put the bait material on its
	/// BaltPlane; spin lures hide it, spawn the lure model as a child of LinePointEnd and clear
	/// IsSpinnFishUnblock, so a bite needs the indicator to pass through the window again. FishesID
	/// refers to the same array as the owned entry.
	/// </summary>
	public void ChooseLure(int id){
		for(int i =0; i<PlayerLures.Length; i++){
			if(PlayerLures[i].Id == id){
				// The previous spin lure model is removed before a new lure is equipped.
				if(PlayerCurrentLure.Model!= null){
					Destroy(PlayerCurrentLure.Model);
				}

				PlayerCurrentLure.Id = PlayerLures[i].Id;
				PlayerCurrentLure.name_en = PlayerLures[i].name_en;
				PlayerCurrentLure.name_pl = PlayerLures[i].name_pl;
				PlayerCurrentLure.Weight = PlayerLures[i].Weight;
				PlayerCurrentLure.FishesID = PlayerLures[i].FishesID;
				PlayerCurrentLure.type = PlayerLures[i].type;
				PlayerCurrentLure.quantity =  PlayerLures[i].quantity;
				PlayerCurrentLure.fish_weight_percent = PlayerLures[i].fish_weight_percent;
				PlayerCurrentLure.Skutecznosc = PlayerLures[i].Skutecznosc;
				PlayerCurrentLure.Icon = PlayerLures[i].Icon;
				PlayerCurrentLure.Texture_balt = PlayerLures[i].Texture_balt;
				GetComponent<ChoosePanelControl>().CurrentLure_BTN.GetComponent<chooseItemBtn>().Icon.sprite = PlayerCurrentLure.Icon;
				if(PlayerCurrentLure.quantity == -1){
					GetComponent<ChoosePanelControl>().CurrentLure_BTN.GetComponent<chooseItemBtn>().TextCount.text = "";
				}else{
					GetComponent<ChoosePanelControl>().CurrentLure_BTN.GetComponent<chooseItemBtn>().TextCount.text = PlayerCurrentLure.quantity.ToString();
				}
				if(PlayerCurrentLure.type == LuresBalts.Type.float_type){
					LurePrzypon.SetActive(true);
					FindObjectOfType<Przypon>().BaltPlane.GetComponent<MeshRenderer>().material = PlayerCurrentLure.Texture_balt;

				}
				if(PlayerCurrentLure.type == LuresBalts.Type.spinn_type){
					LurePrzypon.SetActive(false);
					IsSpinnFishUnblock = false;
					PlayerCurrentLure.Model = (GameObject)Instantiate(PlayerLures[i].Model,GameObject.Find("LinePointEnd").transform.position,PlayerLures[i].Model.transform.rotation);
					PlayerCurrentLure.Model.transform.SetParent(GameObject.Find("LinePointEnd").transform);
					if(PlayerCurrentLure.Texture_balt != null){
						PlayerCurrentLure.Model.GetComponent<MeshRenderer>().material = PlayerCurrentLure.Texture_balt;
					}
				}
			}
		}
	}
	#endregion
	public void TrowByButton(){
		FindObjectOfType<Human>().TrowByButton();
	}
	/// <summary>
	/// Sets Human.isRolling from the reel button; both navigation views and FixedUpdate read it
	/// every frame.
	/// </summary>
	public void RollingButton(bool val){
	
		FindObjectOfType<Human>().isRolling = val;
	}
	public void EndFishingBtn(){
		// Leaves the session by loading scene index 1.
		Application.LoadLevel(1);
	}
	/// <summary>
	/// Deactivates both characters and activates the one named by the HUMAN pref, ALEX by default;
	/// an unrecognized value keeps the current CurrentHuman. The camera target is looked up by name
	/// afterwards, because GameObject.Find only finds active objects.
	/// </summary>
	public void SetHumanType(){
		if(Humans[0].activeSelf){
			Humans[0].SetActive(false);
		}
		if(Humans[1].activeSelf){
			Humans[1].SetActive(false);
		}
        string player_perf = PlayerPrefs.GetString("HUMAN", "ALEX");
        if (player_perf == "ALEX")
        {
            CurrentHuman = Human_type.Alex;
        }
        if (player_perf == "MARIETTA")
        {
            CurrentHuman = Human_type.Marietta;
        }
		if(CurrentHuman == Human_type.Alex){
			Humans[0].SetActive(true);
		}
		if(CurrentHuman == Human_type.Marietta){
			Humans[1].SetActive(true);
		}
		Camera.main.GetComponent<SmoothFollow>().target = GameObject.Find("ViewCameraPoint").transform;
		
		Camera.main.GetComponent<SmoothFollow>().enabled = true;
	}
	#region Get Data Player Items

    /// <summary>
    /// Counts entries in an item pref whose id is above -1 and returns one less. Entries are
    /// id*value pairs joined by ';' and a missing pref reads as "0*-1", giving 0. GetPlayersItems
    /// adds the 1 back, so "0*-1;4*50;-1*0" yields 1 here and an array of 2.
    /// </summary>
    private int GetItemsSize(string Item_type)
    {
        string Items = PlayerPrefs.GetString(Item_type,"0*-1");
        string[] data1 = Items.Split(';');
        int count = 0;
        for (int i = 0; i < data1.Length; i++)
        {
            // dziele na pojedyncze wartości
            string[] data2 = data1[i].Split('*');
            int id = int.Parse(data2[0]);
            if (id > -1)
            {
                count++;
            }
        }


        return count - 1;
    }
    /// <summary>
    /// Reads the OTHERS pref and, for each entry whose id is a Store item of type BOAT with value
    /// 1, sets CurrentBoat's icon and model; with several such boats the last entry wins.
    /// </summary>
    public void GetPlayerOthers()
    {
        string Items = PlayerPrefs.GetString("OTHERS", "0*-1");
        string[] data1 = Items.Split(';');
        int ItemSize = GetItemsSize("OTHERS");
        Debug.Log(Items);

        for (int i = 0; i < data1.Length; i++)
        {
            // dziele na pojedyncze wartości
            string[] data2 = data1[i].Split('*');
            for (int j = 0; j < FindObjectOfType<Store>().GameOthers.Length; j++)
            {
               
                if (FindObjectOfType<Store>().GameOthers[j].Id == int.Parse(data2[0]) && FindObjectOfType<Store>().GameOthers[j].type == "BOAT" && int.Parse(data2[1]) == 1)
                {
                    // ustawić lodź zakupioną
                    CurrentBoat.Icon = FindObjectOfType<Store>().GameOthers[j].Icon;
                    CurrentBoat.Model = FindObjectOfType<Store>().GameOthers[j].Model;
                }
            }

        }
    }
    /// <summary>
    /// Rebuilds one owned-item array (RODS, LINES, LURES, FLOATS or HOOKS) from its pref. Each
    /// entry with id above -1 fills the next slot with fixed stats from the Store catalog, and for
    /// lines, lures and hooks the number after '*' becomes length or quantity. An id missing from
    /// the Store still takes a slot with default values and Id 0; any other type name changes
    /// nothing.
    /// </summary>
    public void GetPlayersItems(string Item_type)
    {

        string Items = PlayerPrefs.GetString(Item_type, "0*-1");
        string[] data1 = Items.Split(';');
        int Item_size = GetItemsSize(Item_type) + 1;
        // Next free slot, advanced only for kept entries so skipped ids leave no gaps.
        int a = 0;
        switch (Item_type)
        {
            case "RODS":

                PlayerRods = new Rods[Item_size];
                for (int i = 0; i < data1.Length; i++)
                {
                    // dziele na pojedyncze wartości
                    string[] data2 = data1[i].Split('*');
                    int id = int.Parse(data2[0]);
                    if (id > -1)
                    {
                        PlayerRods[a] = new Rods();
                        for (int j = 0; j < FindObjectOfType<Store>().GameRods.Length; j++)
                        {
                            if (FindObjectOfType<Store>().GameRods[j].Id == id)
                            {
                                PlayerRods[a].Id = id;
                                PlayerRods[a].Icon = FindObjectOfType<Store>().GameRods[j].Icon;
                                PlayerRods[a].Model = FindObjectOfType<Store>().GameRods[j].Model;
                                PlayerRods[a].name_en = FindObjectOfType<Store>().GameRods[j].name_en;
                                PlayerRods[a].RangeTrow = FindObjectOfType<Store>().GameRods[j].RangeTrow;
                            }
                        }
                        a++;
                    }
                }
                break;
            case "LINES":

                PlayerLines = new Lines[Item_size];
                for (int i = 0; i < data1.Length; i++)
                {
                    // dziele na pojedyncze wartości
                    string[] data2 = data1[i].Split('*');
                    int id = int.Parse(data2[0]);
                    if (id > -1)
                    {
                        PlayerLines[a] = new Lines();
                        for (int j = 0; j < FindObjectOfType<Store>().GameLines.Length; j++)
                        {
                            if (FindObjectOfType<Store>().GameLines[j].Id == id)
                            {
                                PlayerLines[a].Id = id;
                                PlayerLines[a].Icon = FindObjectOfType<Store>().GameLines[j].Icon;
                                PlayerLines[a].diameter = FindObjectOfType<Store>().GameLines[j].diameter;
                                PlayerLines[a].lenght = int.Parse(data2[1]);
                                PlayerLines[a].Line_strength_max = FindObjectOfType<Store>().GameLines[j].Line_strength_max;
                            }
                        }
                        a++;
                    }
                }
                break;
            case "LURES":

                PlayerLures = new LuresBalts[Item_size];
                for (int i = 0; i < data1.Length; i++)
                {
                    // dziele na pojedyncze wartości
                    string[] data2 = data1[i].Split('*');
                    int id = int.Parse(data2[0]);
                    if (id > -1)
                    {
                        PlayerLures[a] = new LuresBalts();
                        for (int j = 0; j < FindObjectOfType<Store>().GameLures.Length; j++)
                        {
                            if (FindObjectOfType<Store>().GameLures[j].Id == id)
                            {
                                PlayerLures[a].Id = id;
                                PlayerLures[a].Icon = FindObjectOfType<Store>().GameLures[j].Icon;
                                PlayerLures[a].fish_weight_percent = FindObjectOfType<Store>().GameLures[j].fish_weight_percent;
                                PlayerLures[a].Model = FindObjectOfType<Store>().GameLures[j].Model;
                                PlayerLures[a].name_en = FindObjectOfType<Store>().GameLures[j].name_en;
                                PlayerLures[a].quantity = int.Parse(data2[1]);
                                PlayerLures[a].Skutecznosc = FindObjectOfType<Store>().GameLures[j].Skutecznosc;
                                PlayerLures[a].Texture_balt = FindObjectOfType<Store>().GameLures[j].Texture_balt;
                                // The cast keeps the underlying number, so 1 reads as float_type
                                // and 2 as spin_type.
                                PlayerLures[a].type = (LuresBalts.Type)FindObjectOfType<Store>().GameLures[j].type;
                                PlayerLures[a].Weight = FindObjectOfType<Store>().GameLures[j].Weight;
                                PlayerLures[a].FishesID = FindObjectOfType<Store>().GameLures[j].FishesID;
                            }
                        }
                        a++;
                    }
                }
                break;
            case "FLOATS":

                PlayerFloats = new Floats[Item_size];
                for (int i = 0; i < data1.Length; i++)
                {
                    // dziele na pojedyncze wartości
                    string[] data2 = data1[i].Split('*');
                    int id = int.Parse(data2[0]);
                    if (id > -1)
                    {
                        PlayerFloats[a] = new Floats();
                        for (int j = 0; j < FindObjectOfType<Store>().GameFloats.Length; j++)
                        {
                            if (FindObjectOfType<Store>().GameFloats[j].Id == id)
                            {
                                PlayerFloats[a].Id = id;
                                PlayerFloats[a].Icon = FindObjectOfType<Store>().GameFloats[j].Icon;
                                PlayerFloats[a].Model = FindObjectOfType<Store>().GameFloats[j].Model;
                                PlayerFloats[a].name_en = FindObjectOfType<Store>().GameFloats[j].name_en;

                            }
                        }
                        a++;
                    }
                }
                break;
            case "HOOKS":

                PlayerHooks = new Hooks[Item_size];
                for (int i = 0; i < data1.Length; i++)
                {
                    // dziele na pojedyncze wartości
                    string[] data2 = data1[i].Split('*');
                    int id = int.Parse(data2[0]);
                    if (id > -1)
                    {
                        PlayerHooks[a] = new Hooks();
                        for (int j = 0; j < FindObjectOfType<Store>().GameHooks.Length; j++)
                        {
                            if (FindObjectOfType<Store>().GameHooks[j].Id == id)
                            {
                                PlayerHooks[a].Id = id;
                                PlayerHooks[a].Icon = FindObjectOfType<Store>().GameHooks[j].Icon;
                                PlayerHooks[a].Hook_strength_max = FindObjectOfType<Store>().GameHooks[j].Hook_strength_max;
                                PlayerHooks[a].name_en = FindObjectOfType<Store>().GameHooks[j].name_en;
                                PlayerHooks[a].quantity = int.Parse(data2[1]);
                                PlayerHooks[a].size = FindObjectOfType<Store>().GameHooks[j].size;
                            }
                        }
                        a++;
                    }
                }
                break;
        }
    }
	#endregion
	// Use this for initialization
	void Start () {

		// VSync is turned off because Unity ignores targetFrameRate while it is on; the game then
		// aims at 30 frames per second.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;
		// SetHumanType runs first so the chosen character is active before FindObjectOfType<Human>
		// is used by SetCloth.
		SetHumanType();
        RefreshFooter();
        GetPlayerOthers();
        FindObjectOfType<Human>().SetCloth();
    }



    #region Navigation

    /// <summary>
    /// Animates the float indicator while a float cast is out, or hides and resets it. Reeling, or
    /// pulling with joystick y above 1, dips the float, tilts it toward 80 degrees and holds
    /// time_to_float_branie at 6; otherwise that timer runs down to exactly 0. During a bite the
    /// float sinks toward -15 times TimeToCast.
    /// </summary>
    private void ViewFloatNavigation(bool val)
    {
        if (val)
        {
            if (!FloatNavigationWindow.activeSelf)
            {
                FloatNavigationWindow.SetActive(true);
                // y_nav_fish is shared with the spin indicator; the float view starts it at 0 and
                // the spin view at 55.
                y_nav_fish = 0;
            }
            if (FindObjectOfType<Human>().isRolling)
            {
                FloatNavigationWindowFloat.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -Mathf.PingPong(Time.time * 5, 5), 0);
                FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Mathf.Lerp(FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles.z, 80, Time.deltaTime * 10));
                time_to_float_branie = 6f;
            }
            else
            {
                if (!IsBranie)
                {
                    time_to_float_branie -= Time.deltaTime;
                    // Clamping to exactly 0 matters because FixedUpdate compares with == 0, so a
                    // float bite is rolled only after 6 seconds with no reeling or pulling.
                    if (time_to_float_branie < 0f)
                    {
                        time_to_float_branie = 0f;
                    }

                    if (FloatNavigationWindowFloat.GetComponent<Image>().color != Color.white)
                    {
                        FloatNavigationWindowFloat.GetComponent<Image>().color = Color.white;
                    }
                    if (FindObjectOfType<Human>().Joystic_cordinates.y > 1f)
                    {
                        FloatNavigationWindowFloat.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -Mathf.PingPong(Time.time * 15, 25), 0);
                        FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Mathf.Lerp(FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles.z, 80, Time.deltaTime * 10));
                        time_to_float_branie = 6f;
                    }
                    else
                    {
                        FloatNavigationWindowFloat.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,y_nav_fish + Mathf.PingPong(Time.time * 10, 10), 0);
                        FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Mathf.Lerp(FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles.z, 0, Time.deltaTime * 10));
                    }
                }
            }
            if (IsBranie)
            {
                // The lerp factor is (5 - TimeToCast) per second, so with 3 s left it moves at
                // rate 2 toward -45; at 5 s or more Mathf.Lerp clamps the factor to 0 and the
                // float stays put.
                y_nav_fish = Mathf.Lerp(y_nav_fish, -(TimeToCast * 15), Time.deltaTime * (5f - TimeToCast));
                FloatNavigationWindowFloat.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, y_nav_fish, 0);
                FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Mathf.Lerp(FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles.z, TimeToCast * 15, Time.deltaTime * 10));
            }
        }
        if (!val)
        {
            if (FloatNavigationWindow.activeSelf)
            {
                FloatNavigationWindow.SetActive(false);
                FloatNavigationWindowFloat.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                FloatNavigationWindowFloat.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Vertical indicator offset shared by both navigation views; in the spin view it runs from 55
    /// down toward -55.
    /// </summary>
    float y_nav_fish = 55f;
    /// <summary>
    /// Seconds of calm the float needs before bites are rolled; reeling or pulling resets it to 6.
    /// </summary>
    float time_to_float_branie = 6f;
    /// <summary>
    /// Moves the spin indicator fish during a spin cast. Reeling opens the bite window only while
    /// y_nav_fish lies between -40 and 40; the fish lerps up toward 55 at a rate set by joystick y
    /// and, when not reeling, sinks toward -55 at a rate equal to the lure's Weight. Hiding the
    /// view closes the window.
    /// </summary>
    private void ViewSpinnNavigation(bool val)
    {
        if (val)
        {
            if (!SpinNavigationWindow.activeSelf)
            {
                SpinNavigationWindow.SetActive(true);
                y_nav_fish = 55f;
            }

            if (!IsBranie)
            {
				
                if (SpinNavigationWindowFish.GetComponent<Image>().color != Color.white)
                {
                    SpinNavigationWindowFish.GetComponent<Image>().color = Color.white;
                }
                SpinNavigationWindowFish.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, y_nav_fish, 0);
                if (FindObjectOfType<Human>().isRolling)
                {
                    if (y_nav_fish < 40f && y_nav_fish > -40f)
                    {
                        IsSpinnFishUnblock = true;
                    }
                    else
                    {
                        IsSpinnFishUnblock = false;
                    }
					
                    y_nav_fish = Mathf.Lerp(y_nav_fish, 55f, Time.deltaTime);
                    SpinNavigationWindowFish.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Mathf.PingPong(Time.time * 40, 20));
                }
                // A joystick y of 0 or less gives a zero factor, so the fish only rises with a
                // positive pull; with y 1 at 30 fps it closes about 6.6 percent of the gap per
                // frame.
                y_nav_fish = Mathf.Lerp(y_nav_fish, 55f, Time.deltaTime * (2f * FindObjectOfType<Human>().Joystic_cordinates.y));

                if (!FindObjectOfType<Human>().isRolling)
                {
                    y_nav_fish = Mathf.Lerp(y_nav_fish, -55f, Time.deltaTime * PlayerCurrentLure.Weight);
                }
            }

        }
        if (!val)
        {
            if (SpinNavigationWindow.activeSelf)
            {
                SpinNavigationWindow.SetActive(false);
            }
            IsSpinnFishUnblock = false;
        }
    }
	#endregion

	#region Fish Events
    #region Fish Zone add
    /// <summary>
    /// Copies the fish list of the first FishZone reporting inRange into FishZoneData, only while
    /// that list is empty, and clears it when no zone is in range; so the list is replaced only
    /// after a frame with no zone in range.
    /// </summary>
    private void CheckFishZonesAndAddFishes()
    {
        FishZone[] FishZones = FindObjectsOfType<FishZone>();

        foreach (FishZone zone in FishZones)
        {
            if (zone.inRange)
            {

                if (FishZoneData.Length == 0)
                {
                    FishZoneData = new FishesData[zone.Fishes.Length];
                    for (int i = 0; i < zone.Fishes.Length; i++)
                    {
                        FishZoneData[i] = new FishesData();
                        FishZoneData[i].Id = zone.Fishes[i].Id;
                        FishZoneData[i].Weights = zone.Fishes[i].Weights;
                    }
                }
                return;
            }
        }

        if (FishZoneData.Length > 0)
        {
            FishZoneData = new FishesData[0];
        }
    }
    #endregion

	/// <summary>
	/// Commits a kept catch: total weight, fish count, silver coins and experience are added to
	/// PlayerPrefs, records updated, the footer refreshed and the Human reset. An ad starts once
	/// two counted catches are reached when COUNTRY is still its default "id", otherwise five,
	/// unless NO_ADS is set; tournament and multiplayer scripts get the fish when present.
	/// </summary>
	public void KeepFish(){

        float FishWaga = PlayerPrefs.GetFloat("TOTAL_FISH_WEIGHT", 0f) + FindObjectOfType<Human>().CastFish.fish_weight;
        PlayerPrefs.SetFloat("TOTAL_FISH_WEIGHT", FishWaga);
        int TotalFish = PlayerPrefs.GetInt("TOTAL_FISH", 0) + 1;
        PlayerPrefs.SetInt("TOTAL_FISH",TotalFish);
        int new_cash = PlayerPrefs.GetInt("SILVER_COINS", 0) + FindObjectOfType<Human>().CastFish.coins;
        PlayerPrefs.SetInt("SILVER_COINS", new_cash);
        int new_exp = PlayerPrefs.GetInt("EXP", 0) + FindObjectOfType<Human>().CastFish.exp;

        PlayerPrefs.SetInt("EXP", new_exp);

        //  dodaje rekordy
        AddFishRecords(FindObjectOfType<Human>().CastFish.FishID, FindObjectOfType<Human>().CastFish.fish_weight);
       

        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Keep Fish", "Keep Fish Button", "Keep Fish " + FindObjectOfType<Human>().CastFish.fish_name_en + " weight: " + FindObjectOfType<Human>().CastFish.fish_weight.ToString("F2") + "kg");
        }
        
        // Id and weight are read before RestoreFish runs and are passed to the tournament and
        // multiplayer code below.
        int fish_id = FindObjectOfType<Human>().CastFish.FishID;
        float fish_weight = FindObjectOfType<Human>().CastFish.fish_weight;
        RefreshFooter();
        RestoreFish();
        FishCoughtCounterAds++;
        if (PlayerPrefs.GetString("COUNTRY", "id") == "id")
        {
            if (FishCoughtCounterAds >= 2)
            {
                if (PlayerPrefs.GetInt("NO_ADS", 0) == 0)
                {
                    StartCoroutine(ShowAdds());
                }
            }
        }
        else
        {
            if (FishCoughtCounterAds >= 5)
            {
                if (PlayerPrefs.GetInt("NO_ADS", 0) == 0)
                {
                    StartCoroutine(ShowAdds());
                }
            }
        }

      
            // --------------------TOURNAMENTS-----------------------
            if (FindObjectOfType<TournamentScene>() != null)
            {
                FindObjectOfType<TournamentScene>().SetTournamentFish(fish_id,fish_weight);
            }
            // --------------------TOURNAMENTS-----------------------
            // --------------------MULTIPLAYER-----------------------
            if (PlayerPrefs.GetString("MULTIPLAYER", "OFF") == "ON")
            {
                if (FindObjectOfType<MultiplayerScript>() != null)
                {
                    FindObjectOfType<MultiplayerScript>().SendFishNotyfication(fish_id, fish_weight);
                }
            }
            //------------------MULTIPLAYER------------------------
      
	}
	/// <summary>
	/// Grants only the catch's experience, resets the Human and counts toward ads, starting one at
	/// six or more counted catches whatever the country.
	/// </summary>
	public void ReleaseFish(){
        int new_exp = PlayerPrefs.GetInt("EXP", 0) + FindObjectOfType<Human>().CastFish.exp;
        PlayerPrefs.SetInt("EXP",new_exp);
		RefreshFooter();
		RestoreFish();
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Release Fish","Release Fish Button", "Release Fish press Button");
        }

        FishCoughtCounterAds++;
        if (FishCoughtCounterAds >= 6)
        {
            if (PlayerPrefs.GetInt("NO_ADS", 0) == 0)
            {
                StartCoroutine(ShowAdds());
            }
        }
	}
    /// <summary>
    /// Resets the counter, shows the ad panel, waits one second and requests the interstitial ad;
    /// HidePanelAds then hides the panel ten seconds later if it is still shown.
    /// </summary>
    IEnumerator ShowAdds()
    {
        FishCoughtCounterAds = 0;
        AdPanel.SetActive(true);
        yield return new WaitForSeconds(1f);
        AdmobAd.Instance().LoadInterstitialAd();
        StartCoroutine(HidePanelAds());
    }
    IEnumerator HidePanelAds()
    {
        yield return new WaitForSeconds(10f);
        if (AdPanel.activeSelf)
        {
            AdPanel.SetActive(false);
        }
    }
	/// <summary>
	/// Clears the catch state on the Human through its reset methods and brings back the share
	/// button for the next fish.
	/// </summary>
	public void RestoreFish(){
		FindObjectOfType<Human>().isCathFish = false;
		FindObjectOfType<Human>().ResetGetFish();
		FindObjectOfType<Human>().GetFishRestore();
		FindObjectOfType<Human>().ResetHummanSplines();
        if (ShareFishBtn != null)
        {
            if (!ShareFishBtn.activeSelf)
            {
                ShareFishBtn.SetActive(true);
            }
        }

	}

	/// <summary>
	/// Returns the location entry with this id, or null; BraniaControler calls it only after
	/// finding the id in FishData.
	/// </summary>
	public FishesData GetLocationFishData(int id){
		for(int i =0; i<FishData.Length; i++){
			if(FishData[i].Id == id){
				return FishData[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the zone entry with this id, or null; BraniaControler calls it only after finding
	/// the id in FishZoneData.
	/// </summary>
	public FishesData GetFishZoneFishData(int id){
		for(int i =0; i<FishZoneData.Length; i++){
			if(FishZoneData[i].Id == id){
				return FishZoneData[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Lands the biting fish when IsBranie is set, and clears IsBranie in every case. It fills
	/// CastFish from the Store: for float baits the weight bounds grow by Hook_strength_max times
	/// 0.3 (0.1 gives 1.03 times) and one bait is used up, then a weight is drawn between the
	/// bounds and the fish model is spawned at LinePointEnd.
	/// </summary>
	public void GetingTakeFish(){

		if(IsBranie){
			FindObjectOfType<Human>().isCathFish = true; 
			FindObjectOfType<Human>().IsCast = true;
			GameObject line_end_point = GameObject.Find("LinePointEnd");
			FindObjectOfType<Human>().CastFish.FishID = CastFish_id;
			FindObjectOfType<Human>().CastFish.fish_name_en = FindObjectOfType<Store>().GetFishData(CastFish_id).name_en;
            FindObjectOfType<Human>().CastFish.language_key = FindObjectOfType<Store>().GetFishData(CastFish_id).LanguageKey;
			if(PlayerCurrentLure.type == LuresBalts.Type.float_type){
				weight_random += weight_random*(CurrentHook.Hook_strength_max * 0.3f);
				FindObjectOfType<Human>().SubLureQuantity();
			}
			Vector2 scales = FindObjectOfType<Store>().GetFishData(CastFish_id).Scales;
			FindObjectOfType<Human>().CastFish.FishID = CastFish_id;
			FindObjectOfType<Human>().CastFish.fish_weight = UnityEngine.Random.Range(weight_random.x,weight_random.y);
			FindObjectOfType<Human>().CastFish.FishObject = (GameObject)Instantiate(FindObjectOfType<Store>().GetFishData(CastFish_id).Model,line_end_point.transform.position,line_end_point.transform.rotation);
			// Experience is 1 + (int)(w*2) + (int)(w*2*exp_factor): a 1.7 kg fish with factor 0.5
			// gives 1 + 3 + 1 = 5.
			FindObjectOfType<Human>().CastFish.exp = 1 + (int)(FindObjectOfType<Human>().CastFish.fish_weight * 2) + (int)(FindObjectOfType<Human>().CastFish.fish_weight * 2 * FindObjectOfType<Store>().GetFishData(CastFish_id).exp_factor);
			if(FindObjectOfType<Human>().CastFish.fish_weight > 0.5f){
				// The cast applies to the weight alone, so 1.7 kg gives 1 + 1*2 = 3 coins before
				// coins_factor adds (int)(3*factor); fish of 0.5 kg or less leave CastFish.coins
				// as it was.
				FindObjectOfType<Human>().CastFish.coins = 1 + (int)FindObjectOfType<Human>().CastFish.fish_weight * 2;
				FindObjectOfType<Human>().CastFish.coins = FindObjectOfType<Human>().CastFish.coins +  (int)(FindObjectOfType<Human>().CastFish.coins * FindObjectOfType<Store>().GetFishData(CastFish_id).coins_factor);
			}
			// Model scale is 0.09 per kg clamped to the fish's Scales range: 10 kg gives 0.9
			// unless Scales.y is lower.
			float fish_scale = FindObjectOfType<Human>().CastFish.fish_weight * 0.09f;
			if(fish_scale < scales.x){
				fish_scale = scales.x;
			}
			if(fish_scale > scales.y){
				fish_scale = scales.y;
			}
			FindObjectOfType<Human>().CastFish.FishObject.transform.localScale = new Vector3(fish_scale,fish_scale,fish_scale);
			FindObjectOfType<Human>().CastFish.FishObject.GetComponent<Fish>().fish_weight = FindObjectOfType<Human>().CastFish.fish_weight;
		}
		IsBranie = false;
	}
	/// <summary>
	/// Weight bounds of the current bite, set by BraniaControler and widened for float baits in
	/// GetingTakeFish.
	/// </summary>
	Vector2 weight_random = Vector2.zero;

	#region Branie control
	/// <summary>
	/// Rolls for bites at a fixed rate and runs the bite countdown. Spin lures roll only while
	/// IsSpinnFishUnblock is set, the line is thrown and no fish is held; float baits also need no
	/// reeling and the calm timer at 0. During a bite the indicator turns red, the spin take text
	/// pulses and a joystick y above 1.5 lands the fish.
	/// </summary>
	void FixedUpdate () {
		if(PlayerCurrentLure.type == LuresBalts.Type.spinn_type){
			if(IsSpinnFishUnblock){
				if(!FindObjectOfType<Human>().isCathFish){
					if(FindObjectOfType<Human>().isTrowed){
						BraniaControler();
					}
				}
			}
			
		}
		if(PlayerCurrentLure.type == LuresBalts.Type.float_type){
			if(!FindObjectOfType<Human>().isCathFish){
				if(FindObjectOfType<Human>().isTrowed){
					if(!FindObjectOfType<Human>().isRolling){
                        if(time_to_float_branie == 0)
                        {
                        	BraniaControler();
                        }
						
					}
				}
			}
		}
		if(IsBranie)
        {
		    Debug.Log("BRANIE ! "+TimeToCast);
		    TimeToCast -= Time.deltaTime;
		    // When time runs out the bite ends, but the rest of this block still runs in the same
		    // step; GetingTakeFish then only clears the flag.
		    if(TimeToCast < 0){
			    IsBranie = false;
		}
			if(PlayerCurrentLure.type == LuresBalts.Type.spinn_type){

				SpinNavigationWindowFish.GetComponent<Image>().color = Color.red;
				// PingPong swings the font size between 0 and 40 at 50 per second.
				FishTakeText.fontSize = (int)Mathf.PingPong(Time.time*50,40);
				if(!FishTakeText.enabled){
					FishTakeText.enabled = true;
				}
			}
			if(PlayerCurrentLure.type == LuresBalts.Type.float_type){
				FloatNavigationWindowFloat.GetComponent<Image>().color = Color.red;
			}
			if(FindObjectOfType<Human>().Joystic_cordinates.y>1.5f){
			    GetingTakeFish();	
		    }
        }
        else
        {
        	if(FishTakeText.enabled){
				FishTakeText.enabled = false;
			}
        }
	}

	/// <summary>
	/// Rolls one bite chance per call and starts a bite on a hit. Integer Random.Range excludes its
	/// maximum, so a spin lure with Skutecznosc 1 draws 1 to 1998 and bites on 9, about once in
	/// 1998 steps. Float baits roll only when joystick y is below 1.2 and the line end is over 5
	/// units from the first guide, with 300 per hook size added; otherwise val stays 0 and no bite
	/// starts.
	/// </summary>
	private void BraniaControler(){
		Transform a = FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().PrzelotkaFirst.transform;
		Transform b = GameObject.Find("LinePointEnd").transform;
		// Heights are zeroed so only the horizontal distance counts.
		Vector3 to_fishing_point_1 = new Vector3(a.position.x,0,a.position.z);
		Vector3 to_fishing_point_2 = new Vector3(b.position.x,0,b.position.z);
		int val = 0;
		if(FindObjectOfType<Human>().Joystic_cordinates.y < 1.2f && Vector3.Distance(to_fishing_point_1,to_fishing_point_2) > 5){
			if(PlayerCurrentLure.type == LuresBalts.Type.float_type){
				val = UnityEngine.Random.Range(1,2000 - PlayerCurrentLure.Skutecznosc + (int)(CurrentHook.size * 300));
			}
        }
		if(PlayerCurrentLure.type == LuresBalts.Type.spinn_type){
			val = UnityEngine.Random.Range(1,2000 - PlayerCurrentLure.Skutecznosc);
		}
		if(val == 9 && !IsBranie){
			// The fish is picked uniformly from the lure's FishesID and must exist in FishData or,
			// failing that, FishZoneData; if it is in neither, nothing happens this step.
			int FishID = PlayerCurrentLure.FishesID[UnityEngine.Random.Range(0,PlayerCurrentLure.FishesID.Length)];
			for(int i =0; i<FishData.Length; i++){
				if(FishData[i].Id == FishID){
					IsBranie = true;
					TimeToCast = UnityEngine.Random.Range(FindObjectOfType<Store>().GetFishData(FishID).CastTime.x,FindObjectOfType<Store>().GetFishData(FishID).CastTime.y);
					CastFish_id = FishID;
					// Line strength restarts at 0 for the new fish.
					FindObjectOfType<Human>().line_current_strength = 0;
					// Weight bounds become Weights times (1 + fish_weight_percent), for example
					// (1, 3) with 0.5 gives (1.5, 4.5).
					weight_random = GetLocationFishData(CastFish_id).Weights + GetLocationFishData(CastFish_id).Weights * (PlayerCurrentLure.fish_weight_percent);
					return;
				}
			}
			for(int i =0; i<FishZoneData.Length; i++){
				if(FishZoneData[i].Id == FishID){
					IsBranie = true;
					TimeToCast = UnityEngine.Random.Range(FindObjectOfType<Store>().GetFishData(FishID).CastTime.x,FindObjectOfType<Store>().GetFishData(FishID).CastTime.y);
					CastFish_id = FishID;
					FindObjectOfType<Human>().line_current_strength = 0;
					weight_random = GetFishZoneFishData(CastFish_id).Weights + GetFishZoneFishData(CastFish_id).Weights*(PlayerCurrentLure.fish_weight_percent);
					return;
				}
			}
		}
	}
	#endregion
	#endregion

	#region Panel control
	/// <summary>
	/// Shows the gear panel and hides the camera button while the player is idle, meaning not
	/// thrown and not getting a fish, and swaps them otherwise; when a throw starts the panel is
	/// hidden too, calling HidePanel first only if it is open.
	/// </summary>
	private void ChoosePanelControler(){

				if(!FindObjectOfType<Human>().isTrowed && !FindObjectOfType<Human>().isGetFish){
					if(!ChoosePanel.activeSelf){
						ChoosePanel.SetActive(true);
					}
					if(CameraButton.activeSelf){
						CameraButton.SetActive(false);
					}
				}else{
					if(!CameraButton.activeSelf){
						CameraButton.SetActive(true);
					}
					if(ChoosePanel.activeSelf){
						GetComponent<ChoosePanelControl>().HidePanel();
						ChoosePanel.SetActive(false);
					}
				}
				if(FindObjectOfType<Human>().isTrow){
					if(ChoosePanel.activeSelf){
						if(GetComponent<ChoosePanelControl>().isPanelShow){
							GetComponent<ChoosePanelControl>().HidePanel();
						}
						ChoosePanel.SetActive(false);
					}
				}

	}
	#endregion

    #region Level up controler


    /// <summary>
    /// Shows a level-up message when the Store reports a finished level, then writes level,
    /// experience against that level's maximum and both coin counts from PlayerPrefs; without a
    /// LanguageManager it uses English labels.
    /// </summary>
    public void RefreshFooter()
    {
        if (FindObjectOfType<Store>().CheckLevelDone())
        {
            FindObjectOfType<PanelInfo>().ShowLevelUpInfo();
        }

        if (LanguageManager.Instance != null)
        {
            LevelFooter.text = LanguageManager.Instance.GetText("LEVEL") + " " + PlayerPrefs.GetInt("LEVEL", 0);
            ExpFooter.text = LanguageManager.Instance.GetText("EXPERIENCE") + " " + PlayerPrefs.GetInt("EXP", 0) + " / " + FindObjectOfType<Store>().GetMaxLevelExp(PlayerPrefs.GetInt("LEVEL", 0));
        }
        else
        {
            LevelFooter.text = "Level " + PlayerPrefs.GetInt("LEVEL", 0);
            ExpFooter.text = "Experience " + PlayerPrefs.GetInt("EXP", 0) + " / " + FindObjectOfType<Store>().GetMaxLevelExp(PlayerPrefs.GetInt("LEVEL", 0));
        }
        SilverCoinsFooter.text = PlayerPrefs.GetInt("SILVER_COINS", 0).ToString();
        GoldCoinsFooter.text = PlayerPrefs.GetInt("GOLD_COINS", 0).ToString();
    }
    #endregion
    /// <summary>
    /// Runs each frame: panel switching, the lost-fish animation, zone fish, the navigation view
    /// for the equipped lure type, the leader's visibility and the no-ads button.
    /// </summary>
    void Update () {
        ChoosePanelControler();

        if(FishCutOut)
        {
            if(!FishCutOutText.activeSelf)
            {
                FishCutOutText.SetActive(true);
            }

            FishCutOutText.GetComponent<Text>().text = LanguageManager.Instance.GetText("LOST_FISH");
            // Each frame adds at least 1 on top of a lerp toward 100: from 0 at 30 fps, Lerp(0,
            // 100, 0.033) gives 3 and the new size is 4.
            FishCutOutText.GetComponent<Text>().fontSize = 1 + (int)Mathf.Lerp(FishCutOutText.GetComponent<Text>().fontSize, 100, Time.deltaTime);
            if (FishCutOutText.GetComponent<Text>().fontSize >= 100)
            {
                FishCutOut = false;
                FishCutOutText.GetComponent<Text>().fontSize = 0;
                if (FishCutOutText.activeSelf)
                {
                    FishCutOutText.SetActive(false);
                }
            
            }
       }

        #region check fishZones
        CheckFishZonesAndAddFishes();
        #endregion

        #region navigation
        if (PlayerCurrentLure.type == LuresBalts.Type.spinn_type)
        {
            if (FindObjectOfType<Human>().isTrowed && !FindObjectOfType<Human>().isCathFish)
            {
                ViewSpinnNavigation(true); // sprawdza wszytstko melduje czy jest ruch masz rybe itp.

            }
            else
            {
                ViewSpinnNavigation(false);
            }
        }
        if (PlayerCurrentLure.type == LuresBalts.Type.float_type)
        {
            if (FindObjectOfType<Human>().isTrowed && !FindObjectOfType<Human>().isCathFish)
            {
                ViewFloatNavigation(true); // sprawdza wszytstko melduje czy jest ruch masz rybe itp.

            }
            else
            {
                ViewFloatNavigation(false);
            }

            // Float baits keep the leader visible all the time; any other lure type hides it.
            if (!LurePrzypon.activeSelf)
            {
                LurePrzypon.SetActive(true);
            }
        }
        else
        {
            if (LurePrzypon.activeSelf)
            {
                LurePrzypon.SetActive(false);
            }
        }
        #endregion


        #region no ads button
        // The no-ads button hides while a fish is being taken and returns afterwards only while
        // NO_ADS is still 0.
        if (FindObjectOfType<Human>().isGetFish)
        {
            if (NoAdsBtn.activeSelf)
            {
                NoAdsBtn.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("NO_ADS", 0) == 0)
        {
                if (NoAdsBtn != null)
                {

                    if (!NoAdsBtn.activeSelf && !FindObjectOfType<Human>().isGetFish)
                    {
                        NoAdsBtn.SetActive(true);
                    }

                }
        }
        else
        {
                if (NoAdsBtn != null)
                {

                   

                    if (NoAdsBtn.activeSelf)
                    {
                        NoAdsBtn.SetActive(false);
                    }

                }

            }
            
        #endregion

    }
}
