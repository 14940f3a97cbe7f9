/*
 * Runs the screen for a timed online fishing tournament. On start it posts to the server to learn
 * the current tournament, its remaining time and its task type. Update then counts the clock down
 * and polls the standings every five seconds, and fish reported through SetTournamentFish are sent
 * to the server, each followed by a fresh standings request. When the clock runs out or the server
 * reports a different tournament, the final results are fetched once and a prize share is worked
 * out for places 1 to 3. ShowWinerPrize and CollectPrizeAndExit then show and credit that prize
 * before loading scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Globalization;

public class TournamentScene : MonoBehaviour {
    public Text ParticipantsNumText;
    public Text CounterTimeText;
    public Text TaskText;
    public GameObject TextTournamentResult;
    public Text[] PlayersPlacesText;
    public Text[] PlayersValueText;
    public Text[] YouOverPlace;
    public GameObject MyPositionPanel;
    public GameObject ShowDonePanel;
    public GameObject ShowPrizePanel;
    public GameObject ShowTop3Panel;
    public Image[] FlagsImage;
    /// <summary>
    /// Every request in this class posts a QUERY form field to this one endpoint, and each reply is
    /// split on '*' and read by field position.
    /// </summary>
    public string url = "http://www.tournament-host.example/Tournament/connector.php";
    /// <summary>
    /// Seconds left in the tournament. It is set from two server time fields, lowered by UpdateTime
    /// each frame, and ends the tournament once it is 0 or less.
    /// </summary>
    private float TimeTimerToEnd = 0;
    /// <summary>
    /// Becomes true only after GetTournamentData parses a non-empty reply; until then Update
    /// neither counts down nor shows results.
    /// </summary>
    private bool isGetTournamentData = false;
    private bool isTournamentDone = false;
    /// <summary>
    /// Seconds gathered since the last standings poll; RefreshDataByTime resets it after more than
    /// 5.
    /// </summary>
    private float TimerToRefreh = 0;

    public Color MyColorList;
    public Color NormalColorList;

    public Image[] PositionsPanel;
    public Color NormalColorPositionPanel;
    public Color MyNormalColorPositionPanel;
    public Color UpColorPositionPanel;
    public Color DownColorPositionPanel;
    /// <summary>
    /// Entries 0 to 2 hold the highest value seen for places 1 to 3, so a panel blinks only when
    /// that value rises. Entry 3 holds the player's last rank outside the top three. The array
    /// needs at least four entries.
    /// </summary>
    public float[] LastPositionValues;
    
    /// <summary>
    /// Tournament task from the server: 0 is best single fish, 1 is fish count, 2 is total weight.
    /// It decides what SetTournamentFish sends and how values are labelled.
    /// </summary>
    private int Task_id = 0;

    public int TotalFish = 0;
    public float TotalFishWeight = 0;
    public int TournamentID = -1;
    public int LastBestFish_ID = -1;
    /// <summary>
    /// Starts at -1, so in task 0 the first fish of any non-negative weight counts as a new best
    /// and is sent.
    /// </summary>
    public float LastBestFishWeight = -1;
    private bool isWiner = false;
    private int PlaceWiner = 0;
    /// <summary>
    /// Set by ShowTournamentResult for places 1 to 3 (at least 1 each) and added to the saved coin
    /// totals by CollectPrizeAndExit.
    /// </summary>
    private int SilverPrize = 0;
    private int GoldPrize = 0;

    /// <summary>
    /// Final place from the results reply; 0 means no place was reported, and only 1 to 3 earn a
    /// prize.
    /// </summary>
    private int MyPlace = 0;

    public Text WinerText;
    public Image PucharImage;
    /// <summary>
    /// Indexed by place minus one: first place uses entry 0.
    /// </summary>
    public Sprite[] Puchary;

    /// <summary>
    /// Entry 0 shows the silver prize and entry 1 the gold prize.
    /// </summary>
    public Text[] Prizes_value;

    public AudioSource BellSound;

    /// <summary>
    /// Shows DestColor for half a second, then sets SrcColor, not whatever colour the panel had
    /// before.
    /// </summary>
    IEnumerator ShowPanelColorBlink(Image PanelImage, Color SrcColor, Color DestColor)
    {
        PanelImage.color = DestColor;
        yield return new WaitForSeconds(0.5f);
        PanelImage.color = SrcColor;
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(GetTournamentData());
    }
	
	// Update is called once per frame
	void Update () {
	// The countdown and polling run only while data is loaded, the tournament is still on and the
	// done panel is hidden.
	if(!isTournamentDone && isGetTournamentData && !ShowDonePanel.activeSelf)
        {
            UpdateTime();
            RefreshDataByTime();
        }
       // ShowTournamentResult activates ShowDonePanel at once, so this condition fails on later
       // frames and the final results are requested only once.
       if(isGetTournamentData && isTournamentDone && !ShowDonePanel.activeSelf)
        {
            StartCoroutine(ShowTournamentResult());
        }
	}
    public void CollectPrizeAndExit()
    {
        // Uaktualnij monety;
        int temp = PlayerPrefs.GetInt("SILVER_COINS", 0) + SilverPrize;
        // Coins are credited locally before the server is told, so a failed SendPrizeReceived does
        // not take them back.
        PlayerPrefs.SetInt("SILVER_COINS", temp);

        temp = PlayerPrefs.GetInt("GOLD_COINS", 0) + GoldPrize;
        PlayerPrefs.SetInt("GOLD_COINS", temp);

        GameObject.FindObjectOfType<MainGameScript>().RefreshFooter();

        // The report is not awaited; the scene load two seconds later in ExitTournamentBySec
        // happens whether or not the reply has arrived.
        StartCoroutine(SendPrizeReceived());

        if(FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Get prize from tournament", "Get prize from tournament", "Get prize from tournament");
        }

        StartCoroutine(ExitTournamentBySec());
    }
    IEnumerator ExitTournamentBySec()
    {
        // Hides the prize panel at once, then waits two seconds before returning to scene 1.
        ShowPrizePanel.SetActive(false);
        yield return new WaitForSeconds(2);
        Application.LoadLevel(1);
    }
    public void ShowWinerPrize()
    {
        // No place or a place below third means no prize, so the player goes straight back to
        // scene 1.
        if(MyPlace > 3 || MyPlace == 0)
        {
            Application.LoadLevel(1);
            return;
        }


        ShowPrizePanel.SetActive(true);
        ShowTop3Panel.SetActive(false);
        TextTournamentResult.SetActive(false);
        // Picks the localized greeting and the trophy sprite for the place; all three cases show
        // the same prize values.
        switch(MyPlace)
        {
            case 1:
                WinerText.text = LanguageManager.Instance.GetText("WON_CONGRAT_1");
                PucharImage.sprite = Puchary[0];
                Prizes_value[0].text = SilverPrize.ToString();
                Prizes_value[1].text = GoldPrize.ToString();
                break;
            case 2:
                WinerText.text = LanguageManager.Instance.GetText("WON_CONGRAT_2");
                PucharImage.sprite = Puchary[1];
                Prizes_value[0].text = SilverPrize.ToString();
                Prizes_value[1].text = GoldPrize.ToString();
                break;
            case 3:
                WinerText.text = LanguageManager.Instance.GetText("WON_CONGRAT_3");
                PucharImage.sprite = Puchary[2];
                Prizes_value[0].text = SilverPrize.ToString();
                Prizes_value[1].text = GoldPrize.ToString();
                break;
        }
    }
    /// <summary>
    /// Tells the server the prize for TournamentID was taken; a failure is only printed.
    /// </summary>
    IEnumerator SendPrizeReceived()
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "SET_CURRENT_TOURNAMENT_PRIZE_RECEIVED");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1).ToString()); // id usera
        form.AddField("TOURNAMENT_ID", TournamentID.ToString()); // TOURNAMENT ID
        WWW download = new WWW(url, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);
        }
    }
    /// <summary>
    /// Reply fields: 0 and 1 are the silver and gold totals; 2/3/4, 5/6/7 and 8/9/10 are name,
    /// value and task fish id for places 1 to 3; 11 is the player's place; 12 and 13 are the
    /// player's value and fish id; 14 to 16 are flag resource names for places 1 to 3.
    /// </summary>
    IEnumerator ShowTournamentResult()
    {
        BellSound.Play();

        ShowDonePanel.SetActive(true);
        // Unity's FindObjectOfType skips inactive objects, so this lookup comes after
        // ShowDonePanel is activated.
        TournamentDonePanel donePanel = GameObject.FindObjectOfType<TournamentDonePanel>();
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "GET_CURRENT_TOURNAMENT_DONE");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID",-1).ToString()); // id usera
        form.AddField("TOURNAMENT_ID", TournamentID.ToString()); // TOURNAMENT ID
        WWW download = new WWW(url, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);
            string[] item_tab = download.text.Split('*');
            // An empty first field leaves the panel unfilled and MyPlace and the prizes unchanged.
            if (!string.IsNullOrEmpty(item_tab[0] ))
            {
                //place 1
                if(!string.IsNullOrEmpty(item_tab[2]))
                {
                    donePanel.PlacePlayerName[0].text = item_tab[2];
                    donePanel.PlacePlayerDesc[0].text = GenerateTaskDescTournamentDone(int.Parse(item_tab[4]), float.Parse(item_tab[3], CultureInfo.InvariantCulture));
                    if(!string.IsNullOrEmpty(item_tab[14]))
                    {
                        Sprite Flag = Resources.Load<Sprite>(item_tab[14]);
                        if (Flag != null)
                        {
                            donePanel.FlagsImage[0].enabled = true;
                            donePanel.FlagsImage[0].sprite = Flag;
                        }
                    }
                }
                //place 2
                if (!string.IsNullOrEmpty(item_tab[5]))
                {
                    donePanel.PlacePlayerName[1].text = item_tab[5];
                    donePanel.PlacePlayerDesc[1].text = GenerateTaskDescTournamentDone(int.Parse(item_tab[7]), float.Parse(item_tab[6], CultureInfo.InvariantCulture));
                    if (!string.IsNullOrEmpty(item_tab[15]))
                    {
                        Sprite Flag = Resources.Load<Sprite>(item_tab[15]);
                        if (Flag != null)
                        {
                            donePanel.FlagsImage[1].enabled = true;
                            donePanel.FlagsImage[1].sprite = Flag;
                        }
                    }
                }
                //place 3
                if (!string.IsNullOrEmpty(item_tab[8]))
                {
                    donePanel.PlacePlayerName[2].text = item_tab[8];
                    // Unlike places 1 and 2, the third place description is built only when its
                    // fish id field is present.
                    if (!string.IsNullOrEmpty(item_tab[10]))
                    {
                        donePanel.PlacePlayerDesc[2].text = GenerateTaskDescTournamentDone(int.Parse(item_tab[10]), float.Parse(item_tab[9], CultureInfo.InvariantCulture));
                    }
                   
                    if (!string.IsNullOrEmpty(item_tab[16]))
                    {
                        Sprite Flag = Resources.Load<Sprite>(item_tab[16]);
                        if (Flag != null)
                        {
                            donePanel.FlagsImage[2].enabled = true;
                            donePanel.FlagsImage[2].sprite = Flag;
                        }
                    }
                }
                //my place
                if(!string.IsNullOrEmpty(item_tab[11]))
                {
                    MyPlace = int.Parse(item_tab[11]);
                }
                else
                {
                    MyPlace = 0;
                }
                // Outside the prize places the player's own row is shown, with the place field as
                // raw text (empty when no place was given).
                if (MyPlace > 3 || MyPlace == 0)
                {
                    donePanel.YouPlace.SetActive(true);
                    donePanel.PlacePlayerYou[0].text = item_tab[11];
                    donePanel.PlacePlayerYou[1].text = PlayerPrefs.GetString("USER_NAME", "You");
                    donePanel.PlacePlayerYou[2].text = GenerateTaskDescTournamentDone(int.Parse(item_tab[13]), float.Parse(item_tab[12], CultureInfo.InvariantCulture));
                }
                else
                {
                    donePanel.YouPlace.SetActive(false);
                    isWiner = true;
                    PlaceWiner = MyPlace;
                    // Shares of the totals are 70, 20 and 10 percent, cut to whole numbers. With a
                    // silver total of 15, place 1 gets (int)10.5 = 10, place 2 gets 3 and place 3
                    // gets (int)1.5 = 1.
                    switch(PlaceWiner)
                    {
                        case 1:
                            SilverPrize = (int)(float.Parse(item_tab[0], CultureInfo.InvariantCulture) * 0.7f);
                            GoldPrize = (int)(float.Parse(item_tab[1], CultureInfo.InvariantCulture) * 0.7f);
                            break;
                        case 2:
                            SilverPrize = (int)(float.Parse(item_tab[0], CultureInfo.InvariantCulture) * 0.2f);
                            GoldPrize = (int)(float.Parse(item_tab[1], CultureInfo.InvariantCulture) * 0.2f);
                            break;
                        case 3:
                            SilverPrize = (int)(float.Parse(item_tab[0], CultureInfo.InvariantCulture) * 0.1f);
                            GoldPrize = (int)(float.Parse(item_tab[1], CultureInfo.InvariantCulture) * 0.1f);
                            break;
                    }
                    // Every prize place gets at least one coin of each kind. With a gold total of
                    // 5, place 3 works out to (int)0.5 = 0, which is raised to 1.
                    if (SilverPrize <= 0)
                        SilverPrize = 1;
                    if (GoldPrize <= 0)
                        GoldPrize = 1;
                }
            }
        }
    }
    /// <summary>
    /// Builds a result label by Task_id. Task 0 names the fish found by indexing Store.GameFish
    /// with task_fish_id and prints the weight in default float format. Task 1 prints a whole count
    /// and task 2 a weight with two decimals. Any other task gives an empty string.
    /// </summary>
    string GenerateTaskDescTournamentDone(int task_fish_id, float fish_value)
    {
        var store = FindObjectOfType<Store>();
        string taskDesc = string.Empty;
        switch (Task_id)
        {
            case 0:
                taskDesc = LanguageManager.Instance.GetText(store.GameFish[task_fish_id].LanguageKey) + " " + LanguageManager.Instance.GetText("WEIGHT") + " " + fish_value + " kg";
                break;
            case 1:
                taskDesc = LanguageManager.Instance.GetText("TOTAL_FISH") + " " + fish_value.ToString("F0");
                break;
            case 2:
                taskDesc = LanguageManager.Instance.GetText("TOTAL_FISH_WEIGHT") + " " + fish_value.ToString("F2") + " kg";
                break;
        }
        return taskDesc;
    }
    /// <summary>
    /// The local totals always grow. Task 0 sends only a new personal best, so weights 2.0, 1.5 and
    /// 3.1 send 2.0 and 3.1. Tasks 1 and 2 send every fish.
    /// </summary>
    public void SetTournamentFish(int fish_id, float fish_weight)
    {
        Debug.Log("setting fish " + fish_weight);
            TotalFish++;
            TotalFishWeight += fish_weight;

            switch (Task_id)
            {
                case 0:
                    if(fish_weight > LastBestFishWeight)
                    {
                        LastBestFish_ID = fish_id;
                        LastBestFishWeight = fish_weight;
                        StartCoroutine(SendTournamentFishData(fish_id,fish_weight,"0"));
                    }
                        break;
                case 1:
                    StartCoroutine(SendTournamentFishData(fish_id, fish_weight, "1"));
                    break;
                case 2:
                    StartCoroutine(SendTournamentFishData(fish_id, fish_weight, "2"));
                    break;
            }
        
    }

    /// <summary>
    /// The weight goes out with two decimals in invariant culture so the decimal point does not
    /// depend on the device locale. A successful reply starts a standings refresh straight away
    /// instead of waiting for the five-second poll.
    /// </summary>
    IEnumerator SendTournamentFishData(int fish_id,float fish_weight,string task_id_text)
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "SET_CURRENT_TOURNAMENT_FISH");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1).ToString()); // id usera
        form.AddField("TOURNAMENT_ID", TournamentID.ToString()); // TOURNAMENT ID
        form.AddField("FISH_ID", fish_id.ToString()); // FIsh ID
        form.AddField("FISH_WEIGHT", fish_weight.ToString("F2", CultureInfo.InvariantCulture)); // FISH WEIGHT
        form.AddField("TASK_ID", task_id_text);
        WWW download = new WWW(url, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);
            StartCoroutine(GetTournamentDataStatitic());

            if(FindObjectOfType<Analitics>() != null)
            {
                FindObjectOfType<Analitics>().LogSelectOption("Cought Fish in tournament", "Cought Fish in tournament", "Cought Fish in tournament");
            }
        }
    }
    void UpdateTime()
    {
        // The display is written before the decrement and uses only the Hours part, so 90000
        // seconds (one day and one hour) shows as 01:00:00.
        System.TimeSpan span = System.TimeSpan.FromSeconds(TimeTimerToEnd);
        string time = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes,span.Seconds);
        CounterTimeText.text = time;

        TimeTimerToEnd -= Time.deltaTime;
        if (TimeTimerToEnd <= 0)
        {
            isTournamentDone = true;
        }
    }
    void RefreshDataByTime()
    {
        TimerToRefreh += Time.deltaTime;
        // Polls only after more than five seconds have gathered; the leftover fraction is
        // discarded by the reset.
        if(TimerToRefreh > 5)
        {
            StartCoroutine(GetTournamentDataStatitic());
            TimerToRefreh = 0;
        }
    }
    /// <summary>
    /// Reply fields: 0 is the participant count; 3/4, 5/6 and 7/8 are name and value for places 1
    /// to 3; 9 and 10 are the player's rank and value; 11 to 13 are flag resource names; 14 minus
    /// 15 re-syncs the countdown.
    /// </summary>
    IEnumerator GetTournamentDataStatitic()
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "GET_CURRENT_TOURNAMENT_STATS");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1).ToString()); // id usera
        form.AddField("TOURNAMENT_ID", TournamentID.ToString()); // TOURNAMENT ID
        WWW download = new WWW(url, form);

        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);
            string[] item_tab = download.text.Split('*');
            // Only this pair is length-checked; the other fields are read by index without a
            // check.
            if (item_tab.Length > 15 && !string.IsNullOrEmpty(item_tab[14]))
            {
                TimeTimerToEnd = int.Parse(item_tab[14]) - int.Parse(item_tab[15]);
            }
            if (!string.IsNullOrEmpty(item_tab[0]))
            {
                ParticipantsNumText.text = item_tab[0];
                //get name 1st
                if (!string.IsNullOrEmpty(item_tab[3]))
                {
                    PlayersPlacesText[0].text = item_tab[3];
                    PlayersValueText[0].text = item_tab[4];
                    // Tasks 0 and 2 measure weight, so their values get a kg suffix; task 1 values
                    // show as bare counts.
                    if(Task_id == 0 || Task_id == 2)
                    {
                        PlayersValueText[0].text = item_tab[4] + " kg";
                    }
                    // The blink fires only when a place's value grows past the stored one; a drop
                    // changes nothing and the stored value stays.
                    if(LastPositionValues[0] < float.Parse(item_tab[4], CultureInfo.InvariantCulture))
                    {
                        LastPositionValues[0] = float.Parse(item_tab[4], CultureInfo.InvariantCulture);
                        StartCoroutine(ShowPanelColorBlink(PositionsPanel[0], NormalColorPositionPanel, UpColorPositionPanel));
                    }
                     if (!string.IsNullOrEmpty(item_tab[11]))
                    {
                        Sprite Flag = Resources.Load<Sprite>(item_tab[11]);
                        if (Flag != null)
                        {
                            FlagsImage[0].enabled = true;
                            FlagsImage[0].sprite = Flag;
                        }
                    }
                    // The player's own row is found by comparing names with the saved USER_NAME,
                    // which defaults to You.
                    if (PlayerPrefs.GetString("USER_NAME", "You") == item_tab[3])
                    {
                        PlayersPlacesText[0].color = MyColorList;
                       
                    }
                    else
                    {
                        PlayersPlacesText[0].color = NormalColorList;
                    }
                }
                //get name 2nd
                if (!string.IsNullOrEmpty(item_tab[5]))
                {
                    PlayersPlacesText[1].text = item_tab[5];
                    PlayersValueText[1].text = item_tab[6];
                    if (Task_id == 0 || Task_id == 2)
                    {
                        PlayersValueText[1].text = item_tab[6]+ " kg";
                    }
                    if (LastPositionValues[1] < float.Parse(item_tab[6], CultureInfo.InvariantCulture))
                    {
                        LastPositionValues[1] = float.Parse(item_tab[6], CultureInfo.InvariantCulture);
                        StartCoroutine(ShowPanelColorBlink(PositionsPanel[1], NormalColorPositionPanel, UpColorPositionPanel));
                    }
                     if (!string.IsNullOrEmpty(item_tab[12]))
                    {
                        Sprite Flag = Resources.Load<Sprite>(item_tab[12]);
                        if (Flag != null)
                        {
                            FlagsImage[1].enabled = true;
                            FlagsImage[1].sprite = Flag;
                        }
                    }
                     if (PlayerPrefs.GetString("USER_NAME", "You") == item_tab[5])
                    {
                        PlayersPlacesText[1].color = MyColorList;
                        
                    }
                    else
                    {
                        PlayersPlacesText[1].color = NormalColorList;
                    }
                }
                //get name 3th
                if (!string.IsNullOrEmpty(item_tab[7]))
                {
                    PlayersPlacesText[2].text = item_tab[7];
                    PlayersValueText[2].text = item_tab[8];
                    if (Task_id == 0 || Task_id == 2)
                    {
                        PlayersValueText[2].text = item_tab[8]+ " kg";
                    }
                    if (LastPositionValues[2] < float.Parse(item_tab[8], CultureInfo.InvariantCulture))
                    {
                        LastPositionValues[2] = float.Parse(item_tab[8], CultureInfo.InvariantCulture);
                        StartCoroutine(ShowPanelColorBlink(PositionsPanel[2], NormalColorPositionPanel, UpColorPositionPanel));
                    }
                     if (!string.IsNullOrEmpty(item_tab[13]))
                    {
                        Sprite Flag = Resources.Load<Sprite>(item_tab[13]);
                        if (Flag != null)
                        {
                            FlagsImage[2].enabled = true;
                            FlagsImage[2].sprite = Flag;
                        }
                    }
                     if (PlayerPrefs.GetString("USER_NAME", "You") == item_tab[7])
                    {
                        PlayersPlacesText[2].color = MyColorList;
                        
                    }
                    else
                    {
                        PlayersPlacesText[2].color = NormalColorList;
                    }
                }

                // Hidden on each successful poll and shown again only when the player ranks beyond
                // third.
                MyPositionPanel.SetActive(false);
                if (!string.IsNullOrEmpty(item_tab[9]))
                {
                    if (int.Parse(item_tab[9]) > 3)
                    {
                        
                            MyPositionPanel.SetActive(true);
                       
                        YouOverPlace[0].text = "No." + item_tab[9];
                        YouOverPlace[1].text = PlayerPrefs.GetString("USER_NAME", "You");
                        YouOverPlace[2].text = item_tab[10];
                        if (Task_id == 0 || Task_id == 2)
                        {
                            YouOverPlace[2].text = item_tab[10]+ " kg";
                        }
                        // A smaller rank number means the player moved up, so it blinks the up
                        // colour; a larger one blinks the down colour. Going from 7 to 5 blinks
                        // up, and from 5 to 9 blinks down.
                        if (LastPositionValues[3] > float.Parse(item_tab[9], CultureInfo.InvariantCulture))
                        {
                            LastPositionValues[3] = float.Parse(item_tab[9], CultureInfo.InvariantCulture);
                            StartCoroutine(ShowPanelColorBlink(PositionsPanel[3], MyNormalColorPositionPanel, UpColorPositionPanel));
                        }
                        else if (LastPositionValues[3] < float.Parse(item_tab[9], CultureInfo.InvariantCulture))
                        {
                            LastPositionValues[3] = float.Parse(item_tab[9], CultureInfo.InvariantCulture);
                            StartCoroutine(ShowPanelColorBlink(PositionsPanel[3], MyNormalColorPositionPanel, DownColorPositionPanel));
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reply fields: 0 minus 6 gives the remaining seconds, 1 is the participant count, 4 is the
    /// task id, a 5 of "0" sends the player back to scene 1, and 7 is the tournament id.
    /// </summary>
    IEnumerator GetTournamentData()
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "GET_CURRENT_TOURNAMENT_DATA");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1).ToString()); // id usera
        WWW download = new WWW(url, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);

            string[] item_tab = download.text.Split('*');
            if (!string.IsNullOrEmpty(item_tab[0]))
            {
                // The first reply adopts the server's id. A later reply with a different id ends
                // the tournament without updating anything else.
                if(TournamentID == -1) // get new tournament id
                {
                    TournamentID = int.Parse(item_tab[7]);
                }
                else
                {
                    if(TournamentID != int.Parse(item_tab[7]))
                    {
                        isTournamentDone = true;
                        yield break;
                    }
                }



                TimeTimerToEnd = int.Parse(item_tab[0]) - int.Parse(item_tab[6]);
                // Clamped to zero, so a tournament that has already ended is marked done on the
                // first counting frame.
                if(TimeTimerToEnd < 0)
                    TimeTimerToEnd = 0;

                ParticipantsNumText.text = item_tab[1];

                // The task text is matched as raw text; an unknown value leaves TaskText
                // unchanged, yet Task_id is still parsed from it below.
                switch (item_tab[4])
                {
                    case "0":
                        if(LanguageManager.Instance != null)
                        {
                            TaskText.text = LanguageManager.Instance.GetText("TASK_0");
                        }
                        else
                        {
                            TaskText.text = "The Best fish";
                        }
                        break;
                    case "1":
                        if(LanguageManager.Instance != null)
                        {
                            TaskText.text = LanguageManager.Instance.GetText("TASK_1");
                        }
                        else
                        {
                            TaskText.text = "The Most amount of fish";
                        }
                        break;
                    case "2":
                        if(LanguageManager.Instance != null)
                        {
                            TaskText.text = LanguageManager.Instance.GetText("TASK_2");
                        }
                        else
                        {
                            TaskText.text = "The Most amount of fish weight";
                        }
                        break;
                }
                Task_id = int.Parse(item_tab[4]);
                // Loading scene 1 does not stop this method, so the flag below is still set and a
                // stats request is still started.
                if (item_tab[5] == "0")
                {
                    Application.LoadLevel(1);
                }
                isGetTournamentData = true;
                // Fills the standings at once instead of waiting for the first five-second poll.
                StartCoroutine(GetTournamentDataStatitic());
                
            }
        }
    }
}
