/*
 * Runs a menu scene that shows the player's stats, owned gear, an item store and caught-fish
 * records, and exchanges form POSTs with a leaderboard server. Start activates the chosen
 * character, fills both grids with the rods tab, applies the worn cloth, then starts the
 * register-or-login coroutines and the daily prize check. Owned items live in PlayerPrefs as
 * strings of "id*value" entries joined by ";", parsed by the ShowEquip* builders and by
 * ViewEquipItem, while the catalog comes from the Store component on StoreScript. Every grid
 * builder clears its container with TruncateListItems, lays buttons out four per row, and wires
 * clicks either to ViewEquipItem for owned gear or to SelectBuyItem for store items. FixedUpdate
 * polls panel visibility to tint the tab buttons and to drop the 3D fish preview when its view is
 * closed.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Scene references are assigned in the Inspector. Most methods look the catalog up through
/// StoreScript.GetComponent&lt;Store&gt;() on every use; only LoginPlayer and the stat labels in
/// Start use the cached Store field, which stays null until Start assigns it.
/// </summary>
public class EquipmentAndStore : MonoBehaviour {
	public Text IABDebugTxt;
	/// <summary>
	/// Two character models. Start deactivates both and then activates index 0 or 1 depending on
	/// the saved HUMAN string, so any other value leaves neither visible; SetCloth and the cloth
	/// icon choices branch on the same two values.
	/// </summary>
	public GameObject [] Human_type;
	/// <summary>
	/// Endpoint for every request in this class; each POST carries a QUERY field naming the
	/// operation: REGISTER, LOGIN, SETUP_CLOUDE or CHANGE_NAME.
	/// </summary>
	public string url = "http://www.leaderboard-host.example/GoFishing3DTheRealFishing/LeaderBoard/connector.php";
    public GameObject StoreScript;
    /// <summary>
    /// Cached in Start from StoreScript; null before that point.
    /// </summary>
    Store Store;
    public Text PlayerNameTxt;

    /// <summary>
    /// Hidden until RegisterPlayer or LoginPlayer gets a valid reply, so renaming is only offered
    /// once the server knows the player.
    /// </summary>
    public GameObject ChangeNameBtn;
    public InputField ChangeNameInput;
    public Text LevelTxt;
    public Text ExpTxt;
    public Text FishTxt;
    public Image AwardImg;
    /// <summary>
    /// Indexed 0 to 2 by LoginPlayer for leaderboard ranks 1 to 3, so it needs at least three
    /// sprites.
    /// </summary>
    public Sprite[] AwardSprites;
    public Text FishWeightTxt;
    public Text PointsTxt;
    public Text FishRecordsTxt;
    public Text SilverCoinsTxt;
    public Text GoldCoinsTxt;
    public Text lederboard_rank;


    /// <summary>
    /// Category tabs of the equipment grid; ShowEquipmentItem paints all white and the active one
    /// yellow.
    /// </summary>
    public Image EquipRodsBtn;
	public Image EquipLinesBtn;
	public Image EquipLuresBtn;
	public Image EquipFloatsBtn;
	public Image EquipHooksBtn;
	public Image EquipOthersBtn;

	/// <summary>
	/// Category tabs of the store grid, tinted the same way by ShowStoreItem.
	/// </summary>
	public Image StoreRodsBtn;
	public Image StoreLinesBtn;
	public Image StoreLuresBtn;
	public Image StoreFloatsBtn;
	public Image StoreHooksBtn;
	public Image StoreOthersBtn;

	/// <summary>
	/// Grid parents: EquipmentContainer holds owned gear, StoreContainer holds catalog items; the
	/// builders clear and resize them.
	/// </summary>
	public GameObject EquipmentContainer;
	public GameObject StoreContainer;
	public GameObject ItemBuyPanel;
	public GameObject PlaceEquipBuyPanel;
	public GameObject EquipViewItemPanel;


	/// <summary>
	/// Button prefabs cloned by the grid builders. Every clone needs a RectTransform and a Button,
	/// and item buttons also a chooseItemBtn exposing Icon, TextCount and TextSize.
	/// </summary>
	public GameObject RodItemBtn;
	public GameObject LineItemBtn;
	public GameObject LureItemBtn;
	public GameObject FloatItemBtn;
	public GameObject HookItemBtn;
	public GameObject UnlockItemBtn;
	public GameObject EmptyItemBtn;
	public GameObject OtherItemBtn;
	public GameObject UseOtherItemBtn;
	public GameObject MoreCoinsBtnBtn;

	/// <summary>
	/// Position and rotation at which ShowOwnFish spawns the preview model.
	/// </summary>
	public Transform FishViewPoint;
    public GameObject NextFishBtn;
    public Text FishViewName;
	public Text FishViewWeight;
	public Text FishGamerecord;
	public Text FishCountText;
	
    /// <summary>
    /// Index into the split RECORDS list; starts at 0, NextFishView increments it and ShowOwnFish
    /// resets it to 0 once it equals the record count.
    /// </summary>
    int Current_view_fish_index;

    /// <summary>
    /// The single fish model spawned for the record viewer; ShowOwnFish replaces it and FixedUpdate
    /// destroys it while FishViewContainer is hidden.
    /// </summary>
    GameObject CurrentModelFishView;

    /// <summary>
    /// Section panels whose active state FixedUpdate reads every physics step to tint the matching
    /// buttons below.
    /// </summary>
    public GameObject FishViewContainer;
    public GameObject StoreViewContainer;
    public GameObject LocationViewContainer;
    public GameObject TournamentsViewContainer;

    public Image StoreEquipmentBtn;
    public Image LocationBtn;
    public Image FishRecordsBtn;
    public Image TournamentsBtn;

    public Button ButtonFishRecords;
    /// <summary>
    /// Shown or hidden by CheckNoAdsHideBtn from the NO_ADS flag.
    /// </summary>
    public GameObject NoAdsBtn;
    public GameObject DailyPrizePanel;
    public Text DailyPrizeName;
    public GameObject ADPanel;
    /// <summary>
    /// Coins rolled by CheckAndShowDailyPrize and paid by DailyPrizeCollect; stays 0 if no prize
    /// was rolled in this scene instance, in which case collecting adds nothing.
    /// </summary>
    int rand_prize_daily;

    /// <summary>
    /// Badge cloned onto store buttons of items flagged isNew that the player has not opened in the
    /// buy panel yet.
    /// </summary>
    public GameObject NewsIconObject;


	/// <summary>
	/// Offers at most one prize per local calendar day by comparing a day number with the one saved
	/// under LAST_DAY.
	/// </summary>
	void CheckAndShowDailyPrize()
	{
		// Default 0 on a fresh install never equals today's number, so the first launch always
		// shows the prize.
		int LAST = PlayerPrefs.GetInt("LAST_DAY", 0);
		// Whole days since DateTime.MinValue in local time. Any two moments on the same local date
		// give the same number, and it grows by one at local midnight; the result fits an int
		// comfortably.
		int TODAY = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerDay);

		if(LAST != TODAY)
		{
				DailyPrizePanel.SetActive(true);

				 // The int overload of Random.Range excludes its maximum, so the prize is between
				 // 20 and 59 coins.
				 rand_prize_daily   = UnityEngine.Random.Range(20,60);

				DailyPrizeName.text = rand_prize_daily + " " +  LanguageManager.Instance.GetText("SILVER_COINS");
				
				// The day is saved when the panel opens, not when the prize is collected, so
				// reloading the scene on the same day skips the panel whether or not
				// DailyPrizeCollect ran.
				PlayerPrefs.SetInt("LAST_DAY", TODAY);
		}
		
		


	}

	/// <summary>
	/// Button handler of the prize panel: closes it, adds the rolled amount to SILVER_COINS and
	/// refreshes the coin labels and no-ads button.
	/// </summary>
	public void DailyPrizeCollect()
	{	
		DailyPrizePanel.SetActive(false);
		PlayerPrefs.SetInt("SILVER_COINS", PlayerPrefs.GetInt("SILVER_COINS", 0 ) +rand_prize_daily);
		ShowCoinsvalues();

		
		// Analitics is found by type on each use and may be absent from the scene; logging is
		// skipped then. The same guard is repeated wherever analytics is logged below.
		if(FindObjectOfType<Analitics>() != null)
		{
			FindObjectOfType<Analitics>().LogSelectOption("Daily Prize Collect", "Daily Prize Collect", "Daily Prize: " + rand_prize_daily);

		}


	}


	/// <summary>
	/// A missing USER_ID means a first run and triggers registration. Otherwise LoginPlayer and
	/// LoginPlayerSetupCloude are started together and run independently, with no ordering between
	/// their replies.
	/// </summary>
	void RegisterOrLoginPlayer()
	{
		// -1 is only the fallback for a missing key; RegisterPlayer writes the real id once the
		// server answers.
		if(PlayerPrefs.GetInt("USER_ID", -1) == -1) // player not register
		{
			StartCoroutine(RegisterPlayer());
		}
		else
		{
			// player register 

			StartCoroutine(LoginPlayer());
            // save player progress
            StartCoroutine(LoginPlayerSetupCloude());
		}
		// The saved name is shown at once; RegisterPlayer and ChangePlayerName overwrite it later
		// when their replies arrive.
		PlayerNameTxt.text = PlayerPrefs.GetString("USER_NAME", "Angler");


	}
	
	
	
	/// <summary>
	/// Requests a new account and expects a reply of three "*"-separated fields: numeric id, name
	/// and country.
	/// </summary>
	IEnumerator RegisterPlayer()
	{
		// Create a form object for sending high score data to the server
		WWWForm form = new WWWForm();
		form.AddField( "QUERY", "REGISTER" );

		// Create a download object
		WWW download = new WWW ( url, form );
		
		// Wait until the download is done
		yield return download;
		
		// A transport error is only printed; USER_ID stays unset, so the next scene start tries to
		// register again.
		if( !string.IsNullOrEmpty( download.error ) ) 
		{
			print( "Error downloading: " + download.error );
		} 
		else 
		{
			// An empty body or the literal ERROR leaves PlayerPrefs untouched.
			if(download.text != string.Empty) // ok 
			{
				if(download.text != "ERROR")
				{
					// Example: a reply "42*Angler*US" stores USER_ID 42, USER_NAME Angler and
					// COUNTRY US. A non-numeric first field makes int.Parse throw and fewer than
					// three fields throw on indexing, which ends the coroutine at that line.
					string[] user_data = download.text.Split("*"[0]);

					PlayerPrefs.SetInt("USER_ID",int.Parse(user_data[0]));
					PlayerPrefs.SetString("USER_NAME", user_data[1]);
					PlayerPrefs.SetString("COUNTRY", user_data[2]);
                    PlayerNameTxt.text = PlayerPrefs.GetString("USER_NAME", "Angler");

                    // Reached only after a valid id has been stored above.
                    ChangeNameBtn.SetActive(true);

				}else{
					Debug.Log(download.text + " register player");
				}
			}
		}	
	}


	
     /// <summary>
     /// Uploads a snapshot of all locally saved progress for the current USER_ID. Each field uses
     /// the same PlayerPrefs default as the rest of the scene, so a fresh install sends zeros and
     /// "0*-1" item lists.
     /// </summary>
     IEnumerator LoginPlayerSetupCloude()
    {
        // Create a form object for sending high score data to the server
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "SETUP_CLOUDE");

        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1));

        form.AddField("SILVER_COINS", PlayerPrefs.GetInt("SILVER_COINS", 0));
        form.AddField("GOLD_COINS", PlayerPrefs.GetInt("GOLD_COINS", 0));
        form.AddField("SHARE_FB", PlayerPrefs.GetInt("SHARE_FB", 0));
        form.AddField("EXP", PlayerPrefs.GetInt("EXP", 0));
        form.AddField("TOTAL_RECORDS", PlayerPrefs.GetInt("TOTAL_RECORDS", 0));
        form.AddField("LEVEL", PlayerPrefs.GetInt("LEVEL", 0));
        form.AddField("TOTAL_FISH", PlayerPrefs.GetInt("TOTAL_FISH", 0));
        // Invariant culture keeps "." as the decimal separator on every device locale, so 12.5 is
        // sent as "12.5" and not "12,5".
        form.AddField("TOTAL_FISH_WEIGHT", PlayerPrefs.GetFloat("TOTAL_FISH_WEIGHT", 0).ToString(CultureInfo.InvariantCulture));
        form.AddField("RECORDS", PlayerPrefs.GetString("RECORDS", string.Empty));
        form.AddField("LOCATIONS", PlayerPrefs.GetString("LOCATIONS", "2"));

        // Item lists are sent as the raw "id*value;id*value" strings that the ShowEquip* builders
        // parse.
        form.AddField("RODS", PlayerPrefs.GetString("RODS", "0*-1"));
        form.AddField("LINES", PlayerPrefs.GetString("LINES", "0*-1"));
        form.AddField("LURES", PlayerPrefs.GetString("LURES", "0*-1"));
        form.AddField("FLOATS", PlayerPrefs.GetString("FLOATS", "0*-1"));
        form.AddField("HOOKS", PlayerPrefs.GetString("HOOKS", "0*-1"));
        form.AddField("OTHERS", PlayerPrefs.GetString("OTHERS", "0*-1"));

        form.AddField("NO_ADS", PlayerPrefs.GetInt("NO_ADS", 0));
        form.AddField("FB_USER_ID", PlayerPrefs.GetString("FBUserID", string.Empty));


        // Create a download object
        WWW download = new WWW(url, form);

		// Wait until the download is done
		yield return download;

		if( !string.IsNullOrEmpty( download.error ) ) 
		{
			print( "Error downloading: " + download.error );
		} 
		else 
		{
			if(download.text != string.Empty) // ok
			{
				if(download.text != "ERROR")
				{
                    // The raw reply is kept under its own PlayerPrefs key and logged. Only the
                    // exact reply "tak" triggers the Store call below, which Start also makes
                    // unconditionally on every scene start.
                    PlayerPrefs.SetString("ChujCiWdupe", download.text);
                    Debug.Log("ChujCiWdupe" + download.text);
                    
                     if (download.text=="tak")
                        {
                            StoreScript.GetComponent<Store>().DlaCwaniaczkow();
                        }
    


				}else{
					Debug.Log(download.text + " setup player");
				}
			}
		}	

	}


	/// <summary>
	/// Reports the current score and receives the player's leaderboard rank as plain text. It reads
	/// the cached Store field, so it must be started after Start assigns Store.
	/// </summary>
	IEnumerator LoginPlayer()
	{
		// Create a form object for sending high score data to the server
		WWWForm form = new WWWForm();
		form.AddField( "QUERY", "LOGIN" );
		form.AddField( "USER_ID", PlayerPrefs.GetInt("USER_ID", -1) );
		form.AddField( "SCORES", Store.GetScore() );

		// Create a download object
		WWW download = new WWW ( url, form );
		
		// Wait until the download is done
		yield return download;
		
		if( !string.IsNullOrEmpty( download.error ) ) 
		{
			print( "Error downloading: " + download.error );
		} 
		else 
		{
			if(download.text != string.Empty) // ok 
			{
				if(download.text != "ERROR")
				{
					// Any non-empty reply other than ERROR is shown verbatim after the localized
					// label.
					lederboard_rank.text = LanguageManager.Instance.GetText("LEADERBOARD_RANK") + ": " + download.text;

                    // Ranks "1", "2" and "3" select AwardSprites[0], [1] and [2] and enable the
                    // image; any other rank leaves AwardImg as the scene set it.
                    if(download.text == "1"){
                        AwardImg.enabled = true; 
                        AwardImg.sprite = AwardSprites[0];
                    }

                    if (download.text == "2")
                    {
                        AwardImg.enabled = true;
                        AwardImg.sprite = AwardSprites[1];
                    }

                    if (download.text == "3")
                    {
                        AwardImg.enabled = true;
                        AwardImg.sprite = AwardSprites[2];
                    }

                     ChangeNameBtn.SetActive(true);
                }else{
					Debug.Log(download.text + " login player");
				}
			}
		}	

	}


   
	/// <summary>
	/// Button handler: an empty input is ignored, anything else is sent unchanged to
	/// ChangePlayerName.
	/// </summary>
	public void ChangeName()
	{
          string new_name = ChangeNameInput.text;
          if(new_name == string.Empty) return;

		StartCoroutine (ChangePlayerName (new_name));
	}

	/// <summary>
	/// The server answers with the name it stored, and that reply, not new_name, is saved to
	/// USER_NAME and displayed; analytics records the requested new_name.
	/// </summary>
	IEnumerator ChangePlayerName(string new_name)
	{

		// Create a form object for sending high score data to the server
		WWWForm form = new WWWForm();
		form.AddField( "QUERY", "CHANGE_NAME" );
		form.AddField( "USER_ID", PlayerPrefs.GetInt("USER_ID", -1) );
		form.AddField("NAME",new_name);

		// Create a download object
		WWW download = new WWW ( url, form );

		// Wait until the download is done
		yield return download;

		if( !string.IsNullOrEmpty( download.error ) ) 
		{
			print( "Error downloading: " + download.error );
		} 
		else 
		{
			if(download.text != string.Empty) // ok 
			{
				if(download.text != "ERROR")
				{
					// update name on UI
					PlayerPrefs.SetString("USER_NAME", download.text);
					PlayerNameTxt.text = PlayerPrefs.GetString("USER_NAME", download.text);

					// log change to analytics

					if(FindObjectOfType<Analitics>() != null)
					{
						FindObjectOfType<Analitics>().LogSelectOption("Change Name", "Change Name Option", "Player change name to: " + new_name);

					}
				}else{
					Debug.Log(download.text + " login player");
				}
			}
		}	

	}
	
	/// <summary>
	/// Loads the scene at build index 9 with the legacy Application.LoadLevel API; BackBtn does the
	/// same with index 0.
	/// </summary>
	public void LoadLeaderBoardScene()
	{
		Application.LoadLevel(9);
	}



	/// <summary>
	/// Starts an in-app purchase of the given SKU through GoogleIABAndroid, passing a
	/// manual-consume mode string. The analytics event is logged on every call, whatever the
	/// outcome of the purchase turns out to be.
	/// </summary>
	public void PaymentsBuy(string sku)
	{
		GoogleIABAndroid.Instance().Purchase (sku,"Consumable_ManuallyConsume"); 
		
		// log buy item
		
		if(FindObjectOfType<Analitics>() != null)
		{
			FindObjectOfType<Analitics>().LogSelectOption("Payment", "Payment Purchase Button", "Player press buy coin " + sku);

		}

	}


    /// <summary>
    /// NO_ADS 0, or no saved key, shows the remove-ads button; any other value hides it.
    /// </summary>
    public void CheckNoAdsHideBtn()
    {
        if (PlayerPrefs.GetInt("NO_ADS", 0) == 0) NoAdsBtn.SetActive(true); else NoAdsBtn.SetActive(false);
    }

 
	/// <summary>
	/// Advances the record index and redraws; the wrap back to the first record happens inside
	/// ShowOwnFish.
	/// </summary>
	public void NextFishView()
	{
        Current_view_fish_index ++;
		ShowOwnFish();
	}

    /// <summary>
    /// Shows the catch at Current_view_fish_index: localized name, weight, a scaled 3D model and
    /// how it compares with the fish's stored record weight.
    /// </summary>
    public void ShowOwnFish()
    {
        // RECORDS holds "fishId*weightKg" entries joined by ";", so "3*2.5;7*0.8" is two catches.
        string records = PlayerPrefs.GetString("RECORDS", string.Empty);

        // With no records nothing is touched, so the previous model and labels stay as they were.
        if (records == string.Empty) return;

        // The old model is destroyed immediately, before a new one is created, so only one preview
        // exists at a time.
        if(CurrentModelFishView != null) DestroyImmediate(CurrentModelFishView);
        
        string[]  records_splitted = records.Split(";"[0]);

        // The wrap happens on equality: with 3 records, index 2 followed by NextFishView gives 3,
        // which is reset to 0.
        if(Current_view_fish_index == records_splitted.Length) Current_view_fish_index = 0;

		// The counter is 1-based: index 0 of 3 records reads "1 / 3".
		FishCountText.text = LanguageManager.Instance.GetText("FISHS") +" "+ (Current_view_fish_index+1).ToString() + " / " + records_splitted.Length.ToString();
             
        // The loop acts only on the entry at the current index; other entries are passed over.
        for (int i = 0; i < records_splitted.Length; i++)
        {
            if(Current_view_fish_index == i)
            {

                // fish_detail[0] is the fish id, fish_detail[1] the weight in kilograms.
                string[] fish_detail = records_splitted[i].Split("*"[0]);

                // The catalog is searched by id; if no fish matches, the labels keep their earlier
                // text and no model is created.
                for (int f = 0; f < StoreScript.GetComponent<Store>().GameFish.Length; f++)
                {
                    if(StoreScript.GetComponent<Store>().GameFish[f].Id == int.Parse(fish_detail[0]))
                    {
                        FishViewName.text = LanguageManager.Instance.GetText(StoreScript.GetComponent<Store>().GameFish[f].LanguageKey);
                        FishViewWeight.text = LanguageManager.Instance.GetText("WEIGHT") + " " + float.Parse(fish_detail[1]).ToString("F2") +"kg"   ;
                        // The model is cloned from the catalog entry at FishViewPoint and kept in
                        // CurrentModelFishView for later removal.
                        CurrentModelFishView = (GameObject) Instantiate(StoreScript.GetComponent<Store>().GameFish[f].Model, FishViewPoint.position, FishViewPoint.rotation);

                        // The spawned model's Fish behaviour is disabled so it stays still as a
                        // display piece.
                        CurrentModelFishView.GetComponent<Fish>().enabled = false;

						// change scal to min/max
						float fish_scale = float.Parse(fish_detail[1])*0.08f;
						// Scale is weight times 0.08, clamped to 0.15..0.35. Examples: 2.5 kg
						// gives 0.2; 1 kg gives 0.08, raised to 0.15; 5 kg gives 0.4, cut to 0.35.
						if(fish_scale < 0.15f)fish_scale = 0.15f;
						if(fish_scale > 0.35f) fish_scale = 0.35f;

						CurrentModelFishView.transform.localScale 	= new Vector3(fish_scale,fish_scale,fish_scale);

						// Weights.y is shown as the game record. A catch at or below it shows that
						// value in yellow; a heavier catch shows the GAME_RECORD text in green.
						if(float.Parse(fish_detail[1]) <= StoreScript.GetComponent<Store>().GameFish[f].Weights.y)
						{
							FishGamerecord.color = Color.yellow;
							FishGamerecord.text = LanguageManager.Instance.GetText("GAME_RECORD_IS")+" " +StoreScript.GetComponent<Store>().GameFish[f].Weights.y + "kg";
						}else
						{
							FishGamerecord.color = Color.green;
							FishGamerecord.text = LanguageManager.Instance.GetText("GAME_RECORD");
						}

                    }
                }
				
			}

        }
		
		if(FindObjectOfType<Analitics>() != null)
		{
			FindObjectOfType<Analitics>().LogSelectOption("Show own fish", "Show own fish", "Player Show own fish");

		}

    }


    public void DevTest()
    {
        PlayerPrefs.SetInt("GOLD_COINS", 1000);
    }
	
	/// <summary>
	/// Refreshes both coin labels from PlayerPrefs and re-evaluates the no-ads button; call it
	/// after any change to coins or to NO_ADS.
	/// </summary>
	public void ShowCoinsvalues()
	{
		SilverCoinsTxt.text = PlayerPrefs.GetInt("SILVER_COINS", 0).ToString();
		GoldCoinsTxt.text = PlayerPrefs.GetInt("GOLD_COINS", 0).ToString();
        CheckNoAdsHideBtn();

	}
	
	public void BackBtn()
	{
			Application.LoadLevel(0);
	}

   	/// <summary>
   	/// Asks AdmobAd to load an interstitial; Start makes the same call when NO_ADS is 0.
   	/// </summary>
   	public void ShowAdsPelnyEkran()
	{
		AdmobAd.Instance().LoadInterstitialAd();
	}

    public void NoAdsDebugBtn()
    {
        PlayerPrefs.SetInt("NO_ADS",1);
    }

	public void TestModeAdsDebugBtn()
	{
	}


	/// <summary>
	/// Order matters here: the Store call first, then the character, then the cached Store and stat
	/// labels, then both grids, the cloth, the ad panel, the network login and finally the daily
	/// prize.
	/// </summary>
	void Start () 
	{
        // Runs on every scene start, before the catalog, coins or stats are read below.
        StoreScript.GetComponent<Store>().DlaCwaniaczkow();
         

		// Keeps the device screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		
		// Both models are switched off first so that at most one is active after the HUMAN checks.
		Human_type[0].SetActive(false);
		Human_type[1].SetActive(false);
		
		if(PlayerPrefs.GetString("HUMAN") == "ALEX")
		{
			Human_type[0].SetActive(true);
		}

		if(PlayerPrefs.GetString("HUMAN") == "MARIETTA")
		{
			Human_type[1].SetActive(true);
		}
		
		// From here on the cached Store field is valid; LoginPlayer, started further down, depends
		// on it.
		Store = StoreScript.GetComponent<Store>();

		// Experience needed for the saved LEVEL, displayed below as "EXP / MAX_EXP".
		int MAX_EXP = Store.GetMaxLevelExp(PlayerPrefs.GetInt("LEVEL", 0));

        LevelTxt.text   = LanguageManager.Instance.GetText("LEVEL") +" " + PlayerPrefs.GetInt("LEVEL", 0); 
        ExpTxt.text     = LanguageManager.Instance.GetText("EXPERIENCE") +" " + PlayerPrefs.GetInt("EXP", 0)+" / "+MAX_EXP;
        FishTxt.text    = LanguageManager.Instance.GetText("TOTAL_FISH") +" " + PlayerPrefs.GetInt("TOTAL_FISH", 0);
        // "F2" shows two decimals, so a total of 12.345 reads "12.35kg" in the current culture.
        FishWeightTxt.text = LanguageManager.Instance.GetText("TOTAL_FISH_WEIGHT") +" " + PlayerPrefs.GetFloat("TOTAL_FISH_WEIGHT", 0).ToString("F2") + "kg";
        PointsTxt.text = LanguageManager.Instance.GetText("TOTAL_SCORE") +" " + Store.GetScore();

        FishRecordsTxt.text = LanguageManager.Instance.GetText("FISH_RECORDS") +" " + PlayerPrefs.GetInt("TOTAL_RECORDS", 0);


		// Rods is the initial tab for both the store grid and the equipment grid.
		ShowStoreItem("RODS");
        ShowEquipmentItem("RODS");
		

		ShowCoinsvalues();
        // Runs after the character model is activated above, because GameObject.Find in SetCloth
        // only finds active objects by name.
        SetCloth();

        // Without NO_ADS the ad panel is shown, hidden again after 10 seconds by HidePanelAds, and
        // an interstitial is requested.
        if (PlayerPrefs.GetInt("NO_ADS", 0) == 0)
        {
            ADPanel.SetActive(true);
            StartCoroutine(HidePanelAds());
            AdmobAd.Instance().LoadInterstitialAd();
        }

		// Network login comes after Store is cached and the labels are filled, because its replies
		// write into those labels and LoginPlayer reads Store.
		RegisterOrLoginPlayer();


		// Runs last, so the prize panel opens on top of the fully built scene.
		CheckAndShowDailyPrize();
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so a timeScale of 0 delays the hide; the activeSelf check
    /// skips a panel the player has already closed.
    /// </summary>
    IEnumerator HidePanelAds()
    {
        yield return new WaitForSeconds(10);
        if(ADPanel.activeSelf) ADPanel.SetActive(false);
    }


    /// <summary>
    /// Puts the material of the first owned CLOTH item whose second field is "1" onto the object
    /// named objdefault, choosing the male or female material by HUMAN. It returns after that first
    /// match; with no match the current material is left as it is.
    /// </summary>
    public void SetCloth()
    {
        // GetPlayerItems falls back to "0*-1", so with no saved OTHERS list no entry is marked "1"
        // and nothing is applied.
        string[] other_items = GetPlayerItems("OTHERS");

        for (int i = 0; i < other_items.Length; i++)
        {
            string[] info_items = other_items[i].Split("*"[0]);

            for (int j = 0; j < StoreScript.GetComponent<Store>().GameOthers.Length; j++)
            {

                // All three conditions must hold: catalog id matches, the catalog type is CLOTH
                // and the saved flag is "1".
                if (StoreScript.GetComponent<Store>().GameOthers[j].Id == int.Parse(info_items[0]) && StoreScript.GetComponent<Store>().GameOthers[j].type == "CLOTH" && info_items[1] == "1")
                {

                    if (PlayerPrefs.GetString("HUMAN") == "ALEX") GameObject.Find("objdefault").renderer.material = StoreScript.GetComponent<Store>().GameOthers[j].cloth_material_male;
                    if (PlayerPrefs.GetString("HUMAN") == "MARIETTA") GameObject.Find("objdefault").renderer.material = StoreScript.GetComponent<Store>().GameOthers[j].cloth_material_female;
                   

                    return;
                }
            }

        }

    }

    
	
	
	/// <summary>
	/// Fills the equipment detail panel for the owned item with this id in the given category and
	/// opens it. An id not found in the saved list, or not found in the catalog, leaves the panel
	/// closed.
	/// </summary>
	public void ViewEquipItem(string type, int id)
	{
        // Id and Item_type are stored on the panel so its own buttons act on this item.
        EquipViewItemPanel.GetComponent<EquipItemView>().Id = id;
        EquipViewItemPanel.GetComponent<EquipItemView>().Item_type = type;
        // Id 0 never gets a remove button.
        if(id == 0) EquipViewItemPanel.GetComponent<EquipItemView>().RemoveBtn.SetActive(false); else EquipViewItemPanel.GetComponent<EquipItemView>().RemoveBtn.SetActive(true);
		
		// Reset to 100x100 on each call because the non-cloth OTHERS branch enlarges the image to
		// 300x300.
		EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.rectTransform.sizeDelta = new Vector2(100,100);
		
		string[] items = GetPlayerItems(type);
		
		for (int i = 0; i < items.Length; i++)
		{
			// Entries were already split on ";" by GetPlayerItems, so item_info[0] is the whole
			// "id*value" entry.
			string[] item_info = items[i].Split(";"[0]);
			string[] item_info_details = item_info[0].Split("*"[0]);
            
			// Every saved entry with this id matches, so duplicate entries rewrite the panel in
			// turn and the last one's values are shown.
			if(int.Parse(item_info_details[0]) == id)
			{
				
				switch(type)
				{
				// Cloth shows the icon of the selected character; other items show the larger
				// ItemImage. A second field of 0 marks an item not in use and shows the Use
				// button; 1 or -1 hides it.
				case "OTHERS":
					for (int j = 0; j < StoreScript.GetComponent<Store>().GameOthers.Length; j++)
					{
						if(StoreScript.GetComponent<Store>().GameOthers[j].Id == int.Parse(item_info_details[0]))
						{
							
                            if (StoreScript.GetComponent<Store>().GameOthers[j].type == "CLOTH")
                            {
                                if (PlayerPrefs.GetString("HUMAN") == "ALEX") EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite = StoreScript.GetComponent<Store>().GameOthers[j].Icon;
                                if (PlayerPrefs.GetString("HUMAN") == "MARIETTA") EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite = StoreScript.GetComponent<Store>().GameOthers[j].Icon_female;
                            }else{
                                EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite = StoreScript.GetComponent<Store>().GameOthers[j].ItemImage;
                                EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.rectTransform.sizeDelta = new Vector2(300, 300);
                            } 

							EquipViewItemPanel.GetComponent<EquipItemView>().Description.text = StoreScript.GetComponent<Store>().GameOthers[j].description;
							EquipViewItemPanel.GetComponent<EquipItemView>().NameItem.text =  LanguageManager.Instance.GetText(StoreScript.GetComponent<Store>().GameOthers[j].LanguageKey);

                            if (int.Parse(item_info_details[1]) == 0) EquipViewItemPanel.GetComponent<EquipItemView>().UseBtn.SetActive(true); else EquipViewItemPanel.GetComponent<EquipItemView>().UseBtn.SetActive(false);

							EquipViewItemPanel.SetActive(true);
						}
					}
					
					break;
				// Rods show only the catalog cast range; the saved second field is not displayed.
				case "RODS":
					for (int j = 0; j < StoreScript.GetComponent<Store>().GameRods.Length; j++)
					{
						if(StoreScript.GetComponent<Store>().GameRods[j].Id == int.Parse(item_info_details[0]))
						{
							EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite 		= StoreScript.GetComponent<Store>().GameRods[j].Icon;
							EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("CAST_RANGE")+" " +StoreScript.GetComponent<Store>().GameRods[j].RangeTrow.ToString() + "m";
							EquipViewItemPanel.GetComponent<EquipItemView>().NameItem.text =  StoreScript.GetComponent<Store>().GameRods[j].name_en;
                            
							EquipViewItemPanel.SetActive(true);
						}
					}
					break;
				// The second field is the remaining length in metres, with -1 meaning unlimited;
				// "4*150" therefore shows a length of 150 m plus the catalog diameter.
				case "LINES":
					for (int j = 0; j < StoreScript.GetComponent<Store>().GameLines.Length; j++)
					{
						if(StoreScript.GetComponent<Store>().GameLines[j].Id == int.Parse(item_info_details[0]))
						{

							EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite 		= StoreScript.GetComponent<Store>().GameLines[j].Icon;
							
							// Values below -1 match neither branch and leave the description
							// empty, as cleared at the panel's last fill.
							if(int.Parse(item_info_details[1]) >-1)
								EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("LENGHT")  + " "+int.Parse(item_info_details[1]).ToString() + "m\n"+ LanguageManager.Instance.GetText("DIAMETER")+" " + StoreScript.GetComponent<Store>().GameLines[j].diameter.ToString()+"\n";
							if(int.Parse(item_info_details[1]) == -1)
								EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("LENGHT_INFINITY")+"\n"+ LanguageManager.Instance.GetText("DIAMETER")+" " + StoreScript.GetComponent<Store>().GameLines[j].diameter.ToString()+"\n";

                            EquipViewItemPanel.GetComponent<EquipItemView>().NameItem.text =  StoreScript.GetComponent<Store>().GameLines[j].name_en;
							
							EquipViewItemPanel.SetActive(true);
						}
					}
					break;
				// Lures, floats and hooks read the second field as a count, with -1 shown as
				// unlimited.
				case "LURES":
					for (int j = 0; j < StoreScript.GetComponent<Store>().GameLures.Length; j++)
					{
						if(StoreScript.GetComponent<Store>().GameLures[j].Id == int.Parse(item_info_details[0]))
						{
							EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite 		= StoreScript.GetComponent<Store>().GameLures[j].Icon;
							
							if(int.Parse(item_info_details[1]) >-1)EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("QUANTITY") +" "+ int.Parse(item_info_details[1]).ToString()  ;
							if(int.Parse(item_info_details[1]) ==-1)EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("QUANTITY_UNLIMITED") ;

							EquipViewItemPanel.GetComponent<EquipItemView>().NameItem.text = LanguageManager.Instance.GetText( StoreScript.GetComponent<Store>().GameLures[j].LanguageKey);
														
							EquipViewItemPanel.SetActive(true);
							
						}
					}
					break;
				case "FLOATS":
					for (int j = 0; j < StoreScript.GetComponent<Store>().GameFloats.Length; j++)
					{
						if(StoreScript.GetComponent<Store>().GameFloats[j].Id == int.Parse(item_info_details[0]))
						{
							
							EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite 		= StoreScript.GetComponent<Store>().GameFloats[j].Icon;
							
							if(int.Parse(item_info_details[1]) >-1)EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("QUANTITY") +" "+int.Parse(item_info_details[1]).ToString()  ;
							if(int.Parse(item_info_details[1]) ==-1)EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("QUANTITY_UNLIMITED") ;

							EquipViewItemPanel.GetComponent<EquipItemView>().NameItem.text =  StoreScript.GetComponent<Store>().GameFloats[j].name_en;
							

							EquipViewItemPanel.SetActive(true);							
							
						}
					}
					break;
				// Hooks add the catalog size after the quantity line.
				case "HOOKS":
					for (int j = 0; j < StoreScript.GetComponent<Store>().GameHooks.Length; j++)
					{
						if(StoreScript.GetComponent<Store>().GameHooks[j].Id == int.Parse(item_info_details[0]))
						{
							EquipViewItemPanel.GetComponent<EquipItemView>().ItemImage.sprite 		= StoreScript.GetComponent<Store>().GameHooks[j].Icon;
							
							if(int.Parse(item_info_details[1]) >-1)EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("QUANTITY") +" "+ int.Parse(item_info_details[1]).ToString()  + "\n" +LanguageManager.Instance.GetText("SIZE")+" " + StoreScript.GetComponent<Store>().GameHooks[j].size.ToString()+"\n";
							if(int.Parse(item_info_details[1]) ==-1)EquipViewItemPanel.GetComponent<EquipItemView>().Description.text 	= LanguageManager.Instance.GetText("QUANTITY_UNLIMITED") + "\n" +LanguageManager.Instance.GetText("SIZE")+" " + StoreScript.GetComponent<Store>().GameHooks[j].size.ToString()+"\n";

							EquipViewItemPanel.GetComponent<EquipItemView>().NameItem.text =  StoreScript.GetComponent<Store>().GameHooks[j].name_en;

							EquipViewItemPanel.SetActive(true);
						}
					}
					break;
				}	
				
			}
		}
		
		

	}
	
	/// <summary>
	/// Opens the slot-purchase panel, stores the category on AddPlaceEquip and hides any error left
	/// from an earlier attempt.
	/// </summary>
	public void BuyPlaceShowPanel(string type)
	{

		PlaceEquipBuyPanel.SetActive(true);

		PlaceEquipBuyPanel.GetComponent<AddPlaceEquip>().PanelError.SetActive(false);
		PlaceEquipBuyPanel.GetComponent<AddPlaceEquip>().type = type;
		
		
	}

	/// <summary>
	/// Appends the unlock button one cell after the last cell drawn by the calling builder. All
	/// parameters are copies, so recomputing BtnPos and BtnPosY here leaves the caller's values
	/// unchanged.
	/// </summary>
	void CreateAddSlotBtn(string type, float BtnPos, float BtnPosY, float line_x, float line_y)
	{
		GameObject TargetPanel = 	EquipmentContainer;
		GameObject ItemButton1 = (GameObject) Instantiate(UnlockItemBtn, Vector3.zero, Quaternion.identity);
		ItemButton1.transform.SetParent(TargetPanel.transform);
		
		// Same wrap as the builders: four cells per row, line_x running 1 to 4. Example: a last
		// cell at line_x 4, line_y 2 puts this button at line_x 1, line_y 3.
		line_x++;
		if(line_x == 5)
		{
			line_y++;
			line_x = 1;
		}
		

		
		// Left edge is 5 + (line_x - 1) * width, so with 100-wide buttons column 3 lands at x 205.
		// Y uses the height the same way and is negated below because the top-left pivot grows
		// downward.
		BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
		BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
		
		ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
		ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
		ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
		
		// The lambda captures this call's type, so each add button opens the slot panel for its
		// own category.
		ItemButton1.GetComponent<Button>().onClick.AddListener(() => {	BuyPlaceShowPanel(type); });
	}


    /// <summary>
    /// Resets all six tab tints to white, rebuilds the grid for the chosen category and tints its
    /// tab yellow; an unknown type leaves every tab white and the grid as it was.
    /// </summary>
    public void ShowEquipmentItem(string type)
    {
        // equipment item  +add place
        EquipRodsBtn.color = Color.white;
        EquipLinesBtn.color = Color.white;
        EquipLuresBtn.color = Color.white;
        EquipFloatsBtn.color = Color.white;
        EquipHooksBtn.color = Color.white;
        EquipOthersBtn.color = Color.white;
       
        switch(type)
        {
        case "RODS":ShowEquipRods();

            EquipRodsBtn.color = Color.yellow;
            break;
        case "LINES":ShowEquipLines();
            EquipLinesBtn.color = Color.yellow;
            break;
        case "LURES":ShowEquipLures();
            EquipLuresBtn.color = Color.yellow;
            break;
        case "FLOATS":ShowEquipFloats();
            EquipFloatsBtn.color = Color.yellow;
            break;
        case "HOOKS":ShowEquipHooks();
            EquipHooksBtn.color = Color.yellow;
            break;
        case "OTHERS":ShowEquipOthers();
            EquipOthersBtn.color = Color.yellow;
            break;

        }
    }

	
	/// <summary>
	/// A missing key returns the single entry "0*-1": id 0 with value -1, which the builders draw
	/// as an unlimited item.
	/// </summary>
	string[] GetPlayerItems(string type)
	{
		string items = PlayerPrefs.GetString(type, "0*-1");
        return items.Split(";"[0]);
	}
    /// <summary>
    /// Same split as GetPlayerItems, but the missing-key default is "0*1", so an unsaved OTHERS
    /// list shows id 0 as in use here while SetCloth, reading through GetPlayerItems, sees it as
    /// not in use.
    /// </summary>
    string[] GetPlayerOtherItems(string type)
    {
        string items = PlayerPrefs.GetString(type, "0*1");
        return items.Split(";"[0]);
    }

	/// <summary>
	/// Rebuilds the equipment grid from the saved OTHERS list, then appends the add-slot button
	/// after the last cell.
	/// </summary>
	void ShowEquipOthers()
	{
		GameObject TargetPanel 	= 	EquipmentContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		// line_y starts at row 1 and line_x at 0, so the first increment puts the first button in
		// column 1 of row 1.
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		// Icon and BtnType carry over between entries, so an id missing from the catalog reuses
		// the previous entry's icon and prefab.
		Sprite Icon 	= null;
		GameObject BtnType 	= null;
		
		TruncateListItems(TargetPanel);
		
		string[] items = GetPlayerOtherItems("OTHERS");
		
		for (int i = 0; i < items.Length; i++)
		{

			string[] item_info = items[i].Split("*"[0]);
			
			// Id -1 marks an empty slot and gets EmptyItemBtn; any other id is treated as an owned
			// item.
			if(int.Parse(item_info[0]) > -1)
			{


				for (int j = 0; j < StoreScript.GetComponent<Store>().GameOthers.Length; j++)
				{
					if(StoreScript.GetComponent<Store>().GameOthers[j].Id == int.Parse(item_info[0]))
					{
                        if (StoreScript.GetComponent<Store>().GameOthers[j].type == "CLOTH")
                        {
                            if (PlayerPrefs.GetString("HUMAN") == "ALEX") Icon = StoreScript.GetComponent<Store>().GameOthers[j].Icon;
                            if (PlayerPrefs.GetString("HUMAN") == "MARIETTA") Icon = StoreScript.GetComponent<Store>().GameOthers[j].Icon_female;
                        }
                        else
                        {
                            Icon = StoreScript.GetComponent<Store>().GameOthers[j].Icon;
                        }
					
						// Second field 1 means in use and picks UseOtherItemBtn; 0 and -1 both
						// pick the plain OtherItemBtn.
						int is_used = int.Parse(item_info[1]);
						
						if(is_used == 1) BtnType = UseOtherItemBtn;
                        if (is_used == 0) BtnType = OtherItemBtn;
						if(is_used == -1) BtnType = OtherItemBtn;
					}
				}
				
				
				line_x++;
				if(line_x == 5) // num of items 
				{
					line_y++;
					line_x = 1;
				}
				
				
				// Each button is parented to the container before its rect is read, so width and
				// height come from the prefab's own RectTransform.
				ItemButton1 = (GameObject) Instantiate(BtnType, Vector3.zero, Quaternion.identity);
				
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				// Parsed into a local declared inside the loop so each button's listener keeps its
				// own id.
				int temp_id =int.Parse(item_info[0]);
				ItemButton1.GetComponent<Button>().onClick.AddListener(() => {ViewEquipItem("OTHERS",temp_id); });
				ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = Icon; 
				
				
			}else{

				line_x++;
				if(line_x == 5)
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(EmptyItemBtn, Vector3.zero, Quaternion.identity);
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				

				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				
			}
			// Container height follows the last drawn row: 90 plus that row's top offset. With
			// 100-high buttons and two rows BtnPosY is 105 and the height becomes 195.
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
		}
		
		// add new blank item 
		
		CreateAddSlotBtn("OTHERS",BtnPos, BtnPosY, line_x, line_y);
		
	}

	/// <summary>
	/// Same layout and empty-slot handling as ShowEquipOthers, for the saved RODS list.
	/// </summary>
	void ShowEquipRods()
	{
		GameObject TargetPanel 	= 	EquipmentContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		// Icon keeps the previous entry's value when an id is not in the catalog.
		Sprite Icon 	= null;
		
		TruncateListItems(TargetPanel);
		
		string[] items = GetPlayerItems("RODS");
		
		for (int i = 0; i < items.Length; i++)
		{

			string[] item_info = items[i].Split("*"[0]);
			
			if(int.Parse(item_info[0]) > -1)
			{
				
				
				for (int j = 0; j < StoreScript.GetComponent<Store>().GameRods.Length; j++)
				{
					if(StoreScript.GetComponent<Store>().GameRods[j].Id == int.Parse(item_info[0]))
					{
						Icon 	= StoreScript.GetComponent<Store>().GameRods[j].Icon;
						
						
					}
				}
				
			
			// An owned entry is drawn only when its second field is above 0 or exactly -1; a value
			// of 0 draws nothing and does not advance the grid.
			if(int.Parse(item_info[1]) > 0 || int.Parse(item_info[1]) ==-1)
			{	
				line_x++;
				if(line_x == 5) // num of items 
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(RodItemBtn, Vector3.zero, Quaternion.identity);
				
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				int temp_id =int.Parse(item_info[0]);
				ItemButton1.GetComponent<Button>().onClick.AddListener(() => {ViewEquipItem("RODS",temp_id); });
				ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = Icon;
				}
				
			}else{
				
				line_x++;
				if(line_x == 5)
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(EmptyItemBtn, Vector3.zero, Quaternion.identity);
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				

				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				
			}
				
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
			
		}

		// The add-slot button continues from the last counters, including skipped zero-value
		// entries that did not move them.
		CreateAddSlotBtn("RODS",BtnPos, BtnPosY, line_x, line_y);
	}
	
	
	/// <summary>
	/// Line grid: the second field is the remaining length, shown with the catalog diameter.
	/// </summary>
	void ShowEquipLines()
	{
		GameObject TargetPanel 	= 	EquipmentContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		Sprite Icon 	= null;
		int Quantity 	= 0;
		float diameter 	= 0;
		
		TruncateListItems(TargetPanel);
		
		string[] items = GetPlayerItems("LINES");
		
		for (int i = 0; i < items.Length; i++)
		{

			string[] item_info = items[i].Split("*"[0]);
			
			if(int.Parse(item_info[0]) > -1)
			{
				
				for (int j = 0; j < StoreScript.GetComponent<Store>().GameLines.Length; j++)
				{
					if(StoreScript.GetComponent<Store>().GameLines[j].Id == int.Parse(item_info[0]))
					{
						Icon 		= StoreScript.GetComponent<Store>().GameLines[j].Icon;
						// Quantity here is the remaining line length in metres.
						Quantity 	= int.Parse(item_info[1]);
						diameter = StoreScript.GetComponent<Store>().GameLines[j].diameter;
					}
				}
				
			
			if(int.Parse(item_info[1]) > 0 || int.Parse(item_info[1]) ==-1)
			{	
				line_x++;
				if(line_x == 5) // num of items 
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(LineItemBtn, Vector3.zero, Quaternion.identity);
				
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				int temp_id =int.Parse(item_info[0]);
				ItemButton1.GetComponent<Button>().onClick.AddListener(() => {ViewEquipItem("LINES",temp_id); });
				ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = Icon;
				// A positive length shows as "150m"; -1 (unlimited) leaves the count text blank.
				if(Quantity >0) ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = Quantity.ToString() +"m"; else ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = string.Empty;
				ItemButton1.GetComponent<chooseItemBtn>().TextSize.text = diameter.ToString();
				
			}
				
			}else{
				
				line_x++;
				if(line_x == 5)
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(EmptyItemBtn, Vector3.zero, Quaternion.identity);
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				

				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				
				
			}
				
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
			
		}

		CreateAddSlotBtn("LINES",BtnPos, BtnPosY, line_x, line_y);
		
		
	}
	
	/// <summary>
	/// Lure grid: the second field is a count, shown on the button when positive.
	/// </summary>
	void ShowEquipLures()
	{
		GameObject TargetPanel 	= 	EquipmentContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		Sprite Icon 	= null;
		int Quantity 	= 0;
		
		TruncateListItems(TargetPanel);
		
		string[] items = GetPlayerItems("LURES");
		
		for (int i = 0; i < items.Length; i++)
		{

			string[] item_info = items[i].Split("*"[0]);

			if(int.Parse(item_info[0]) > -1)
			{
				for (int j = 0; j < StoreScript.GetComponent<Store>().GameLures.Length; j++)
				{
					if(StoreScript.GetComponent<Store>().GameLures[j].Id == int.Parse(item_info[0]))
					{
						Icon 		= StoreScript.GetComponent<Store>().GameLures[j].Icon;
						Quantity 	= int.Parse(item_info[1]);
						
					}
				}
				
			
			if(int.Parse(item_info[1]) > 0 || int.Parse(item_info[1]) ==-1)
			{	
				line_x++;
				if(line_x == 5) // num of items 
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(LureItemBtn, Vector3.zero, Quaternion.identity);
				
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				int temp_id = int.Parse(item_info[0]);
				ItemButton1.GetComponent<Button>().onClick.AddListener(() => {ViewEquipItem("LURES",temp_id); });
				ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = Icon;
				// A count of -1 leaves the text blank instead of showing a number.
				if(Quantity >0) ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = Quantity.ToString(); else ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = string.Empty;
				
				}
				
			}else{
				
				line_x++;
				if(line_x == 5)
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(EmptyItemBtn, Vector3.zero, Quaternion.identity);
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				

				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				
				
			}
				
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
			
		}

		CreateAddSlotBtn("LURES",BtnPos, BtnPosY, line_x, line_y);

		
	}
	
	/// <summary>
	/// Float grid: floats show only their icon; the second field decides only whether a button is
	/// drawn.
	/// </summary>
	void ShowEquipFloats()
	{
		GameObject TargetPanel 	= 	EquipmentContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		Sprite Icon 	= null;
		
		TruncateListItems(TargetPanel);
		
		string[] items = GetPlayerItems("FLOATS");
		
		for (int i = 0; i < items.Length; i++)
		{

			string[] item_info = items[i].Split("*"[0]);
			
			if(int.Parse(item_info[0]) > -1)
			{
				
				
				for (int j = 0; j < StoreScript.GetComponent<Store>().GameFloats.Length; j++)
				{
					if(StoreScript.GetComponent<Store>().GameFloats[j].Id == int.Parse(item_info[0]))
					{
						Icon 		= StoreScript.GetComponent<Store>().GameFloats[j].Icon;						
						
					}
				}
				
			
			if(int.Parse(item_info[1]) > 0 || int.Parse(item_info[1]) ==-1)
			{	
				line_x++;
				if(line_x == 5) // num of items 
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(FloatItemBtn, Vector3.zero, Quaternion.identity);
				
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				int temp_id =int.Parse(item_info[0]);
				ItemButton1.GetComponent<Button>().onClick.AddListener(() => {ViewEquipItem("FLOATS",temp_id); });
				ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = Icon;
				
				}
				
			}else{
				
				line_x++;
				if(line_x == 5)
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(EmptyItemBtn, Vector3.zero, Quaternion.identity);
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				

				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				
				
			}
				
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
			
		}

		CreateAddSlotBtn("FLOATS",BtnPos, BtnPosY, line_x, line_y);
		
	}
	
	/// <summary>
	/// Hook grid: shows count and size, and scales the icon by hook size.
	/// </summary>
	void ShowEquipHooks()
	{
		GameObject TargetPanel 	= 	EquipmentContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		Sprite Icon 	= null;
		int Quantity 	= 0;
		float size 	= 0;
		
		TruncateListItems(TargetPanel);
		
		string[] items = GetPlayerItems("HOOKS");
		
		for (int i = 0; i < items.Length; i++)
		{

			string[] item_info = items[i].Split("*"[0]);
			
			if(int.Parse(item_info[0]) > -1)
			{
				
				
				for (int j = 0; j < StoreScript.GetComponent<Store>().GameHooks.Length; j++)
				{
					if(StoreScript.GetComponent<Store>().GameHooks[j].Id == int.Parse(item_info[0]))
					{
						Icon 		= StoreScript.GetComponent<Store>().GameHooks[j].Icon;
						Quantity 	= int.Parse(item_info[1]);
						size = StoreScript.GetComponent<Store>().GameHooks[j].size;
					}
				}
				
	
			if(int.Parse(item_info[1]) > 0 || int.Parse(item_info[1]) ==-1)
			{	
				line_x++;
				if(line_x == 5) // num of items 
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(HookItemBtn, Vector3.zero, Quaternion.identity);
				
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				int temp_id =int.Parse(item_info[0]);
				ItemButton1.GetComponent<Button>().onClick.AddListener(() => {ViewEquipItem("HOOKS", temp_id); });
				
				ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = Icon;
				ItemButton1.GetComponent<chooseItemBtn>().TextSize.text = size.ToString();
				// Icon scale is 0.3 plus the hook size, so size 0.5 gives 0.8 on every axis.
				ItemButton1.GetComponent<chooseItemBtn>().Icon.rectTransform.localScale = new Vector3(0.3f+size,0.3f+size,0.3f+size);
				if(Quantity >0) ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = Quantity.ToString(); else ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = string.Empty;
				

				
				}
				
			}else{
				
				line_x++;
				if(line_x == 5)
				{
					line_y++;
					line_x = 1;
				}
				
				
				ItemButton1 = (GameObject) Instantiate(EmptyItemBtn, Vector3.zero, Quaternion.identity);
				ItemButton1.transform.SetParent(TargetPanel.transform);
				
				

				
				BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
				BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
				
				ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
				ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
				
				
			}
				
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
			
		}

		CreateAddSlotBtn("HOOKS",BtnPos, BtnPosY, line_x, line_y);
		
	}
	

    

	/// <summary>
	/// Fills the buy panel for one catalog item and opens it; the panel is activated only when the
	/// id is found in the chosen category.
	/// </summary>
	public void SelectBuyItem(string type, int id)
	{
	
		StoreBuyPanel BUY_PANEL_SCRIPT = ItemBuyPanel.GetComponent<StoreBuyPanel>();
		
		// Every panel field is cleared first so nothing from the previously selected item remains,
		// including when this id is not found.
		BUY_PANEL_SCRIPT.Description.text = string.Empty;
		BUY_PANEL_SCRIPT.ItemImage.sprite = null;
		BUY_PANEL_SCRIPT.GoldCost.text = string.Empty;
		BUY_PANEL_SCRIPT.SilverCost.text = string.Empty;
		BUY_PANEL_SCRIPT.NameItem.text = string.Empty;
        BUY_PANEL_SCRIPT.GoldCostValue = 0;
        BUY_PANEL_SCRIPT.SilverCostValue = 0;

        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(false);

		// Id and Quantity start at -1. Id is replaced on a match, while Quantity stays -1 for rods
		// and floats, which never set it.
		BUY_PANEL_SCRIPT.Id = -1;
		BUY_PANEL_SCRIPT.Quantity = -1;
		BUY_PANEL_SCRIPT.LevelRequired.text = string.Empty;
		BUY_PANEL_SCRIPT.Item_type = type;
		
		BUY_PANEL_SCRIPT.PanelError.SetActive(false);
		BUY_PANEL_SCRIPT.ErrorText.text = string.Empty;
		
		// Reset because the non-cloth OTHERS branch enlarges the image to 300x300.
		BUY_PANEL_SCRIPT.ItemImage.rectTransform.sizeDelta = new Vector2(100,100);
		
		switch(type)
		{
		case "OTHERS":
			for (int i = 0; i < StoreScript.GetComponent<Store>().GameOthers.Length; i++)
			{
				if(StoreScript.GetComponent<Store>().GameOthers[i].Id == id)
				{
                    BUY_PANEL_SCRIPT.Description.text = StoreScript.GetComponent<Store>().GameOthers[i].description; 
                   

                    if (StoreScript.GetComponent<Store>().GameOthers[i].type == "CLOTH")
                    {
                        if (PlayerPrefs.GetString("HUMAN") == "MARIETTA") BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameOthers[i].Icon_female;
                        if (PlayerPrefs.GetString("HUMAN") == "ALEX") BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameOthers[i].Icon;
                    }
                    else
                    {
                        BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameOthers[i].ItemImage;
                        BUY_PANEL_SCRIPT.ItemImage.rectTransform.sizeDelta = new Vector2(300, 300);
                    }

                    
					
					BUY_PANEL_SCRIPT.GoldCost.text  = StoreScript.GetComponent<Store>().GameOthers[i].PriceGold.ToString();
					BUY_PANEL_SCRIPT.SilverCost.text  = StoreScript.GetComponent<Store>().GameOthers[i].PriceSilver.ToString();
                    BUY_PANEL_SCRIPT.GoldCostValue = StoreScript.GetComponent<Store>().GameOthers[i].PriceGold;
                    BUY_PANEL_SCRIPT.SilverCostValue = StoreScript.GetComponent<Store>().GameOthers[i].PriceSilver;

					BUY_PANEL_SCRIPT.NameItem.text = LanguageManager.Instance.GetText( StoreScript.GetComponent<Store>().GameOthers[i].LanguageKey);
					
					// OTHERS items always carry a quantity of 0.
					BUY_PANEL_SCRIPT.Quantity = 0;
					
                    // The silver purchase button appears only when the saved LEVEL reaches
                    // LevelReg and the silver price is above 0; gold cost is shown in every case.
                    if (StoreScript.GetComponent<Store>().GameOthers[i].LevelReg <= PlayerPrefs.GetInt("LEVEL", 0) && StoreScript.GetComponent<Store>().GameOthers[i].PriceSilver > 0)
                    {
                        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(true);
                    }


                    // The required level is shown only while the player is below it.
                    if (StoreScript.GetComponent<Store>().GameOthers[i].LevelReg > PlayerPrefs.GetInt("LEVEL", 0)) BUY_PANEL_SCRIPT.LevelRequired.text = StoreScript.GetComponent<Store>().GameOthers[i].LevelReg + " " + LanguageManager.Instance.GetText("LEVEL_REQ");
					
					BUY_PANEL_SCRIPT.Id = StoreScript.GetComponent<Store>().GameOthers[i].Id;
					ItemBuyPanel.SetActive(true);

                    // Opening a new item sets Others_<id> to 1, which stops ShowStoreOthers from
                    // adding the badge on its next rebuild; the grid already on screen keeps the
                    // badge until then.
                    if (PlayerPrefs.GetInt("Others_" + StoreScript.GetComponent<Store>().GameOthers[i].Id, 0) == 0 && StoreScript.GetComponent<Store>().GameOthers[i].isNew)
                    {
                        PlayerPrefs.SetInt("Others_" + StoreScript.GetComponent<Store>().GameOthers[i].Id, 1);
                    }
				}
			}
			
			break;
		case "RODS":
			for (int i = 0; i < StoreScript.GetComponent<Store>().GameRods.Length; i++)
			{
				if(StoreScript.GetComponent<Store>().GameRods[i].Id == id)
				{
					BUY_PANEL_SCRIPT.Description.text = LanguageManager.Instance.GetText("CAST_RANGE")+" " +StoreScript.GetComponent<Store>().GameRods[i].RangeTrow.ToString() +"m";
					BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameRods[i].Icon;
					
					BUY_PANEL_SCRIPT.GoldCost.text  = StoreScript.GetComponent<Store>().GameRods[i].PriceGold.ToString();
					BUY_PANEL_SCRIPT.SilverCost.text  = StoreScript.GetComponent<Store>().GameRods[i].PriceSilver.ToString();
                    BUY_PANEL_SCRIPT.GoldCostValue = StoreScript.GetComponent<Store>().GameRods[i].PriceGold;
                    BUY_PANEL_SCRIPT.SilverCostValue = StoreScript.GetComponent<Store>().GameRods[i].PriceSilver;

					BUY_PANEL_SCRIPT.NameItem.text =  StoreScript.GetComponent<Store>().GameRods[i].name_en;
					
                    if (StoreScript.GetComponent<Store>().GameRods[i].LevelReg <= PlayerPrefs.GetInt("LEVEL", 0) && StoreScript.GetComponent<Store>().GameRods[i].PriceSilver > 0)
                    {
                        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(true);
                    }

                    if (StoreScript.GetComponent<Store>().GameRods[i].LevelReg > PlayerPrefs.GetInt("LEVEL", 0)) BUY_PANEL_SCRIPT.LevelRequired.text = StoreScript.GetComponent<Store>().GameRods[i].LevelReg + " " + LanguageManager.Instance.GetText("LEVEL_REQ");
					
					BUY_PANEL_SCRIPT.Id = StoreScript.GetComponent<Store>().GameRods[i].Id;
					ItemBuyPanel.SetActive(true);
				}
			}
			break;
		case "LINES":
			for (int i = 0; i < StoreScript.GetComponent<Store>().GameLines.Length; i++)
			{
				if(StoreScript.GetComponent<Store>().GameLines[i].Id == id)
				{
					BUY_PANEL_SCRIPT.Description.text = 	LanguageManager.Instance.GetText("LENGHT") + " "+ StoreScript.GetComponent<Store>().GameLines[i].lenght.ToString() + "m\n"+ LanguageManager.Instance.GetText("DIAMETER")+" " + StoreScript.GetComponent<Store>().GameLines[i].diameter.ToString()+"\n";
					BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameLines[i].Icon;
					
					BUY_PANEL_SCRIPT.GoldCost.text  = StoreScript.GetComponent<Store>().GameLines[i].PriceGold.ToString();
					BUY_PANEL_SCRIPT.SilverCost.text  = StoreScript.GetComponent<Store>().GameLines[i].PriceSilver.ToString();
                    BUY_PANEL_SCRIPT.GoldCostValue = StoreScript.GetComponent<Store>().GameLines[i].PriceGold;
                    BUY_PANEL_SCRIPT.SilverCostValue = StoreScript.GetComponent<Store>().GameLines[i].PriceSilver;

					BUY_PANEL_SCRIPT.NameItem.text =  StoreScript.GetComponent<Store>().GameLines[i].name_en;
					
					// Lines pass their catalog length as the purchase quantity.
					BUY_PANEL_SCRIPT.Quantity = StoreScript.GetComponent<Store>().GameLines[i].lenght;
					
                    if (StoreScript.GetComponent<Store>().GameLines[i].LevelReg <= PlayerPrefs.GetInt("LEVEL", 0) && StoreScript.GetComponent<Store>().GameLines[i].PriceSilver > 0)
                    {
                        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(true);
                    }

					
                    if (StoreScript.GetComponent<Store>().GameLines[i].LevelReg > PlayerPrefs.GetInt("LEVEL", 0)) BUY_PANEL_SCRIPT.LevelRequired.text = StoreScript.GetComponent<Store>().GameLines[i].LevelReg + " " + LanguageManager.Instance.GetText("LEVEL_REQ");
					
					BUY_PANEL_SCRIPT.Id = StoreScript.GetComponent<Store>().GameLines[i].Id;
					ItemBuyPanel.SetActive(true);


                    // Same first-view marker as OTHERS, under Lines_<id>, read by ShowStoreLines.
                    if (PlayerPrefs.GetInt("Lines_" + StoreScript.GetComponent<Store>().GameLines[i].Id, 0) == 0 && StoreScript.GetComponent<Store>().GameLines[i].isNew)
                    {
                        PlayerPrefs.SetInt("Lines_" + StoreScript.GetComponent<Store>().GameLines[i].Id, 1);
                    }
				}
			}
			break;
		case "LURES":
			for (int i = 0; i < StoreScript.GetComponent<Store>().GameLures.Length; i++)
			{
				if(StoreScript.GetComponent<Store>().GameLures[i].Id == id)
				{
				
					BUY_PANEL_SCRIPT.Description.text = 	LanguageManager.Instance.GetText("QUANTITY") + " "+ StoreScript.GetComponent<Store>().GameLures[i].quantity.ToString();
					BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameLures[i].Icon;
					
					BUY_PANEL_SCRIPT.GoldCost.text  = StoreScript.GetComponent<Store>().GameLures[i].PriceGold.ToString();
					BUY_PANEL_SCRIPT.SilverCost.text  = StoreScript.GetComponent<Store>().GameLures[i].PriceSilver.ToString();
                    BUY_PANEL_SCRIPT.GoldCostValue = StoreScript.GetComponent<Store>().GameLures[i].PriceGold;
                    BUY_PANEL_SCRIPT.SilverCostValue = StoreScript.GetComponent<Store>().GameLures[i].PriceSilver;
					
					BUY_PANEL_SCRIPT.NameItem.text =  LanguageManager.Instance.GetText( StoreScript.GetComponent<Store>().GameLures[i].LanguageKey);
					BUY_PANEL_SCRIPT.Quantity = StoreScript.GetComponent<Store>().GameLures[i].quantity;
				
                    if (StoreScript.GetComponent<Store>().GameLures[i].LevelReg <= PlayerPrefs.GetInt("LEVEL", 0) && StoreScript.GetComponent<Store>().GameLures[i].PriceSilver > 0)
                    {
                        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(true);
                    }
					
                    if (StoreScript.GetComponent<Store>().GameLures[i].LevelReg > PlayerPrefs.GetInt("LEVEL", 0)) BUY_PANEL_SCRIPT.LevelRequired.text = StoreScript.GetComponent<Store>().GameLures[i].LevelReg + " " + LanguageManager.Instance.GetText("LEVEL_REQ");
					
					BUY_PANEL_SCRIPT.Id = StoreScript.GetComponent<Store>().GameLures[i].Id;
					ItemBuyPanel.SetActive(true);
				}
			}
			break;
		case "FLOATS":
			for (int i = 0; i < StoreScript.GetComponent<Store>().GameFloats.Length; i++)
			{
				if(StoreScript.GetComponent<Store>().GameFloats[i].Id == id)
				{
					// Floats use a fixed description and keep Quantity at -1.
					BUY_PANEL_SCRIPT.Description.text = 	LanguageManager.Instance.GetText("QUANTITY_1");
					BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameFloats[i].Icon;
					
					BUY_PANEL_SCRIPT.GoldCost.text  = StoreScript.GetComponent<Store>().GameFloats[i].PriceGold.ToString();
					BUY_PANEL_SCRIPT.SilverCost.text  = StoreScript.GetComponent<Store>().GameFloats[i].PriceSilver.ToString();
                    BUY_PANEL_SCRIPT.GoldCostValue = StoreScript.GetComponent<Store>().GameFloats[i].PriceGold;
                    BUY_PANEL_SCRIPT.SilverCostValue = StoreScript.GetComponent<Store>().GameFloats[i].PriceSilver;
					
					BUY_PANEL_SCRIPT.NameItem.text =  StoreScript.GetComponent<Store>().GameFloats[i].name_en;
					
				
                    if (StoreScript.GetComponent<Store>().GameFloats[i].LevelReg <= PlayerPrefs.GetInt("LEVEL", 0) && StoreScript.GetComponent<Store>().GameFloats[i].PriceSilver > 0)
                    {
                        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(true);
                    }
					
                    if (StoreScript.GetComponent<Store>().GameFloats[i].LevelReg > PlayerPrefs.GetInt("LEVEL", 0)) BUY_PANEL_SCRIPT.LevelRequired.text = StoreScript.GetComponent<Store>().GameFloats[i].LevelReg + " " + LanguageManager.Instance.GetText("LEVEL_REQ");
					
					BUY_PANEL_SCRIPT.Id = StoreScript.GetComponent<Store>().GameFloats[i].Id;
					ItemBuyPanel.SetActive(true);
				}
			}
			break;
		case "HOOKS":
			for (int i = 0; i < StoreScript.GetComponent<Store>().GameHooks.Length; i++)
			{
				if(StoreScript.GetComponent<Store>().GameHooks[i].Id == id)
				{
					BUY_PANEL_SCRIPT.Description.text = 	LanguageManager.Instance.GetText("QUANTITY") +" "+ StoreScript.GetComponent<Store>().GameHooks[i].quantity.ToString()+ "\n"+ LanguageManager.Instance.GetText("SIZE")+" "+ StoreScript.GetComponent<Store>().GameHooks[i].size.ToString()+"\n";
					BUY_PANEL_SCRIPT.ItemImage.sprite = StoreScript.GetComponent<Store>().GameHooks[i].Icon;
					
					BUY_PANEL_SCRIPT.GoldCost.text  = StoreScript.GetComponent<Store>().GameHooks[i].PriceGold.ToString();
					BUY_PANEL_SCRIPT.SilverCost.text  = StoreScript.GetComponent<Store>().GameHooks[i].PriceSilver.ToString();
                    BUY_PANEL_SCRIPT.GoldCostValue = StoreScript.GetComponent<Store>().GameHooks[i].PriceGold;
                    BUY_PANEL_SCRIPT.SilverCostValue = StoreScript.GetComponent<Store>().GameHooks[i].PriceSilver;

					BUY_PANEL_SCRIPT.NameItem.text =  StoreScript.GetComponent<Store>().GameHooks[i].name_en;
					
					// Hooks pass their catalog quantity as the purchase quantity.
					BUY_PANEL_SCRIPT.Quantity = StoreScript.GetComponent<Store>().GameHooks[i].quantity;
					
                    if (StoreScript.GetComponent<Store>().GameHooks[i].LevelReg <= PlayerPrefs.GetInt("LEVEL", 0) && StoreScript.GetComponent<Store>().GameHooks[i].PriceSilver > 0)
                    {
                        BUY_PANEL_SCRIPT.SilverCoinBuyBtn.SetActive(true);
                    }
					
                    if (StoreScript.GetComponent<Store>().GameHooks[i].LevelReg > PlayerPrefs.GetInt("LEVEL", 0)) BUY_PANEL_SCRIPT.LevelRequired.text = StoreScript.GetComponent<Store>().GameHooks[i].LevelReg + " " + LanguageManager.Instance.GetText("LEVEL_REQ");
					BUY_PANEL_SCRIPT.Id = StoreScript.GetComponent<Store>().GameHooks[i].Id;
					ItemBuyPanel.SetActive(true);
				}
			}
			break;
		}
		
		
	}
	
    /// <summary>
    /// Clears a grid by removing each direct child's click listeners and destroying it. Destroy
    /// takes effect at the end of the frame, so the foreach over the transform is not disturbed,
    /// and every direct child needs a Button or the GetComponent result is null and the call
    /// throws.
    /// </summary>
    void TruncateListItems(GameObject list_panel)
    {
        foreach (Transform child in list_panel.transform)
        {
            // Listeners are removed first so a click arriving before the deferred destroy cannot
            // fire a stale handler.
            child.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            Destroy(child.gameObject);

        }

    }


	/// <summary>
	/// Store counterpart of ShowEquipmentItem: resets the six store tab tints, rebuilds the chosen
	/// category and tints its tab yellow.
	/// </summary>
	public void ShowStoreItem(string type)
	{

		StoreRodsBtn.color = Color.white;
		StoreLinesBtn.color = Color.white;
		StoreLuresBtn.color = Color.white;
		StoreFloatsBtn.color = Color.white;
		StoreHooksBtn.color = Color.white;
		StoreOthersBtn.color = Color.white;
		
		switch(type)
		{
		case "RODS":ShowStoreRods();
			StoreRodsBtn.color = Color.yellow;
			break;
		case "LINES":ShowStoreLines();
			StoreLinesBtn.color = Color.yellow;
			break;
		case "LURES":ShowStoreLures();
			StoreLuresBtn.color = Color.yellow;
			break;
		case "FLOATS":ShowStoreFloats();
			StoreFloatsBtn.color = Color.yellow;
			break;
		case "HOOKS":ShowStoreHooks();
			StoreHooksBtn.color = Color.yellow;
			break;
		case "OTHERS":ShowStoreOthers();
			StoreOthersBtn.color = Color.yellow;
			break;
			
		}
		
	}
	/// <summary>
	/// Lists every catalog entry that is not null and has Id above 0 in the same four-wide grid,
	/// with clicks going to SelectBuyItem. Store grids have no empty-slot or add-slot buttons.
	/// </summary>
	void ShowStoreOthers()
	{
		
		GameObject TargetPanel 	= 	StoreContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		TruncateListItems(TargetPanel);
		
		for (int i = 0; i < StoreScript.GetComponent<Store>().GameOthers.Length; i++)
		{
			if(StoreScript.GetComponent<Store>().GameOthers[i] != null)
			{
				if(StoreScript.GetComponent<Store>().GameOthers[i].Id > 0)
				{
					
					line_x++;
					if(line_x == 5) // num of items 
					{
						line_y++;
						line_x = 1;
					}
					
					
					ItemButton1 = (GameObject) Instantiate(OtherItemBtn, Vector3.zero, Quaternion.identity);
					
					ItemButton1.transform.SetParent(TargetPanel.transform);
					
					
					BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
					BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
					
					ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
					ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
					ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
					int temp_id = StoreScript.GetComponent<Store>().GameOthers[i].Id;
					ItemButton1.GetComponent<Button>().onClick.AddListener(() => {SelectBuyItem("OTHERS",temp_id); });

					
                    // Cloth shows the icon of the selected character; other items use the shared
                    // icon.
                    if (StoreScript.GetComponent<Store>().GameOthers[i].type == "CLOTH")
                    {
                        if (PlayerPrefs.GetString("HUMAN") == "ALEX") ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameOthers[i].Icon;
                        if (PlayerPrefs.GetString("HUMAN") == "MARIETTA") ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameOthers[i].Icon_female;
                    }
                    else
                    {
                        ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameOthers[i].Icon;
                    }

                    // The badge appears while Others_<id> is still 0 and the item is flagged
                    // isNew.
                    if (PlayerPrefs.GetInt("Others_" + StoreScript.GetComponent<Store>().GameOthers[i].Id, 0) == 0 && StoreScript.GetComponent<Store>().GameOthers[i].isNew)
                    {
                        GameObject newIcon = (GameObject)Instantiate(NewsIconObject, Vector3.zero, Quaternion.identity);
                        newIcon.transform.SetParent(ItemButton1.transform);
                        newIcon.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
                        // The badge is anchored relative to its button, near the button's top-left
                        // corner.
                        newIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 40);
                        newIcon.GetComponent<RectTransform>().localScale = Vector3.one;
                    }
				}
			}
			
			// Runs on every loop iteration, including skipped entries, and uses the last drawn
			// row's offset.
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
			
		}

		// analictics
		
		if(FindObjectOfType<Analitics>() != null)
		{
			// Only the OTHERS store tab is logged to analytics.
			FindObjectOfType<Analitics>().LogSelectOption("Show Store Others",	"Show Store Others",	"Player Show Others Items");
			
		}
		
	}
	
	/// <summary>
	/// Rod catalog grid: icon only, clicks open SelectBuyItem for RODS.
	/// </summary>
	void ShowStoreRods()
	{
		
		GameObject TargetPanel 	= 	StoreContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		TruncateListItems(TargetPanel);
		
		for (int i = 0; i < StoreScript.GetComponent<Store>().GameRods.Length; i++)
		{
			if(StoreScript.GetComponent<Store>().GameRods[i] != null)
			{
				if(StoreScript.GetComponent<Store>().GameRods[i].Id > 0)
				{
					
					line_x++;
					if(line_x == 5) // num of items 
					{
						line_y++;
						line_x = 1;
					}
					
					
					ItemButton1 = (GameObject) Instantiate(RodItemBtn, Vector3.zero, Quaternion.identity);
					
					ItemButton1.transform.SetParent(TargetPanel.transform);
					
					
					BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
					BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
					
					ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
					ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
					ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
					int temp_id = StoreScript.GetComponent<Store>().GameRods[i].Id;
					ItemButton1.GetComponent<Button>().onClick.AddListener(() => {SelectBuyItem("RODS",temp_id); });
					ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameRods[i].Icon;
				}
				
			}
			
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
		}
		
		
	}
	
	/// <summary>
	/// Line catalog grid: shows the catalog length with "m" and the diameter, plus the new-item
	/// badge tracked under Lines_&lt;id&gt;.
	/// </summary>
	void ShowStoreLines()
	{
		
		GameObject TargetPanel 	= 	StoreContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		TruncateListItems(TargetPanel);
		
		for (int i = 0; i < StoreScript.GetComponent<Store>().GameLines.Length; i++)
		{
			if(StoreScript.GetComponent<Store>().GameLines[i] != null)
			{
				if(StoreScript.GetComponent<Store>().GameLines[i].Id > 0)
				{
					
					line_x++;
					if(line_x == 5) // num of items 
					{
						line_y++;
						line_x = 1;
					}
					
					
					ItemButton1 = (GameObject) Instantiate(LineItemBtn, Vector3.zero, Quaternion.identity);
					
					ItemButton1.transform.SetParent(TargetPanel.transform);
					
					
					BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
					BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
					
					ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
					ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
					ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
					int temp_id = StoreScript.GetComponent<Store>().GameLines[i].Id;
					ItemButton1.GetComponent<Button>().onClick.AddListener(() => {SelectBuyItem("LINES",temp_id); });
					ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameLines[i].Icon;
					ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = StoreScript.GetComponent<Store>().GameLines[i].lenght.ToString() + "m";
					ItemButton1.GetComponent<chooseItemBtn>().TextSize.text = StoreScript.GetComponent<Store>().GameLines[i].diameter.ToString();
					
					
                    if (PlayerPrefs.GetInt("Lines_" + StoreScript.GetComponent<Store>().GameLines[i].Id, 0) == 0 && StoreScript.GetComponent<Store>().GameLines[i].isNew)
                    {
                        GameObject newIcon = (GameObject)Instantiate(NewsIconObject, Vector3.zero, Quaternion.identity);
                        newIcon.transform.SetParent(ItemButton1.transform);
                        newIcon.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
                        newIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 40);
                        newIcon.GetComponent<RectTransform>().localScale = Vector3.one;
                    }
				}
				
			}
			
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
		}
		
	}
	
	/// <summary>
	/// Lure catalog grid: shows the pack quantity on each button.
	/// </summary>
	void ShowStoreLures()
	{
		
		GameObject TargetPanel 	= 	StoreContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		TruncateListItems(TargetPanel);
		
		for (int i = 0; i < StoreScript.GetComponent<Store>().GameLures.Length; i++)
		{
			if(StoreScript.GetComponent<Store>().GameLures[i] != null)
			{
				if(StoreScript.GetComponent<Store>().GameLures[i].Id > 0)
				{
					
					line_x++;
					if(line_x == 5) // num of items 
					{
						line_y++;
						line_x = 1;
					}
					
					
					ItemButton1 = (GameObject) Instantiate(LureItemBtn, Vector3.zero, Quaternion.identity);
					
					ItemButton1.transform.SetParent(TargetPanel.transform);
					
					
					BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
					BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
					
					ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
					ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
					ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
					int temp_id = StoreScript.GetComponent<Store>().GameLures[i].Id;
					ItemButton1.GetComponent<Button>().onClick.AddListener(() => {SelectBuyItem("LURES",temp_id); });
					ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameLures[i].Icon;
					ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = StoreScript.GetComponent<Store>().GameLures[i].quantity.ToString();
					
				}
				
			}
			
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
		}
		
		
	}
	
	/// <summary>
	/// Float catalog grid: icon only.
	/// </summary>
	void ShowStoreFloats()
	{
		
		GameObject TargetPanel 	= 	StoreContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		TruncateListItems(TargetPanel);
		
		for (int i = 0; i < StoreScript.GetComponent<Store>().GameFloats.Length; i++)
		{
			if(StoreScript.GetComponent<Store>().GameFloats[i] != null)
			{
				if(StoreScript.GetComponent<Store>().GameFloats[i].Id > 0)
				{
					
					line_x++;
					if(line_x == 5) // num of items 
					{
						line_y++;
						line_x = 1;
					}
					
					
					ItemButton1 = (GameObject) Instantiate(FloatItemBtn, Vector3.zero, Quaternion.identity);
					
					ItemButton1.transform.SetParent(TargetPanel.transform);
					
					
					BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
					BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
					
					ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
					ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
					ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
					int temp_id = StoreScript.GetComponent<Store>().GameFloats[i].Id;
					ItemButton1.GetComponent<Button>().onClick.AddListener(() => {SelectBuyItem("FLOATS",temp_id); });
					ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameFloats[i].Icon;
					
				}
				
			}
			
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
		}
		
		
	}
	
	/// <summary>
	/// Hook catalog grid: shows quantity and size and scales the icon like ShowEquipHooks.
	/// </summary>
	void ShowStoreHooks()
	{
		
		GameObject TargetPanel 	= 	StoreContainer;
		GameObject ItemButton1 	= 	null;
		
		float BtnPos 	= 0;
		float BtnPosY 	= 0;
		
		int line_y	= 1;   // num of horizontal line
		int line_x 	= 0;   // number of items in one line 
		
		TruncateListItems(TargetPanel);
		
		for (int i = 0; i < StoreScript.GetComponent<Store>().GameHooks.Length; i++)
		{
			if(StoreScript.GetComponent<Store>().GameHooks[i] != null)
			{
				if(StoreScript.GetComponent<Store>().GameHooks[i].Id > 0)
				{
					
					line_x++;
					if(line_x == 5) // num of items 
					{
						line_y++;
						line_x = 1;
					}
					
					
					ItemButton1 = (GameObject) Instantiate(HookItemBtn, Vector3.zero, Quaternion.identity);
					
					ItemButton1.transform.SetParent(TargetPanel.transform);
					
					
					BtnPos = 5 + (line_x * ItemButton1.GetComponent<RectTransform>().rect.width)-ItemButton1.GetComponent<RectTransform>().rect.width;
					BtnPosY = 5 + (line_y * ItemButton1.GetComponent<RectTransform>().rect.height)-ItemButton1.GetComponent<RectTransform>().rect.height;
					
					ItemButton1.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
					ItemButton1.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnPos, -BtnPosY);
					ItemButton1.GetComponent<RectTransform>().localScale = Vector3.one;
					int temp_id = StoreScript.GetComponent<Store>().GameHooks[i].Id;
					ItemButton1.GetComponent<Button>().onClick.AddListener(() => {SelectBuyItem("HOOKS",temp_id); });
					float item_size = StoreScript.GetComponent<Store>().GameHooks[i].size;
					// Same scale rule as the equipment grid: 0.3 plus the hook size.
					ItemButton1.GetComponent<chooseItemBtn>().Icon.rectTransform.localScale = new Vector3(0.3f+item_size,0.3f+item_size,0.3f+item_size);
					ItemButton1.GetComponent<chooseItemBtn>().Icon.sprite = StoreScript.GetComponent<Store>().GameHooks[i].Icon;
					ItemButton1.GetComponent<chooseItemBtn>().TextCount.text = StoreScript.GetComponent<Store>().GameHooks[i].quantity.ToString();
					ItemButton1.GetComponent<chooseItemBtn>().TextSize.text = StoreScript.GetComponent<Store>().GameHooks[i].size.ToString();
				}
				
			}
			
			TargetPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(TargetPanel.GetComponent<RectTransform>().sizeDelta.x,90+BtnPosY);
		}
		
		
	}
	
	/// <summary>
	/// Polls the panels on every physics step rather than reacting to events, so the tab tints
	/// follow whichever panel another script opens.
	/// </summary>
	void FixedUpdate () 
	{
        if (!FishViewContainer.activeSelf)
        {
            // Closing the fish view removes the preview model; ShowOwnFish creates a new one when
            // the view is shown again.
            if (CurrentModelFishView != null) DestroyImmediate(CurrentModelFishView);
        }

        if(StoreViewContainer.activeSelf){
			StoreEquipmentBtn.color = Color.yellow;
		}else{

			StoreEquipmentBtn.color = Color.white;
		}

        if (LocationViewContainer.activeSelf)
        {
            LocationBtn.color = Color.yellow;
        }
        else
        {

            LocationBtn.color = Color.white;
        }

        if (TournamentsViewContainer.activeSelf)
        {
            TournamentsBtn.color = Color.yellow;
        }
        else
        {

            TournamentsBtn.color = Color.white;
        }


        // With no saved records the records button is disabled, so the fish viewer cannot be
        // opened.
        if (PlayerPrefs.GetString("RECORDS", string.Empty) == string.Empty)
        {
            ButtonFishRecords.interactable = false;
        }else{
            ButtonFishRecords.interactable = true;
			// FishRecordsBtn's tint is refreshed only while records exist; with none it keeps its
			// last colour.
			if(FishViewContainer.activeSelf){
				FishRecordsBtn.color = Color.yellow;
			}else{
				
				FishRecordsBtn.color = Color.white;
			}
        }
	}

    
}
