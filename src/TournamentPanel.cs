/*
 * Drives the tournament screen from a remote connector. Each request posts a form whose QUERY
 * field names the operation, and each reply is a '*'-separated string read by position. Enabling
 * the panel fetches the current tournament, which sets the countdown and shows either the join
 * panel or the enter panel. It also fetches the player's past results, which may offer a prize.
 * Update counts the timer down only after data has arrived and refetches both when it reaches
 * zero. Joining, collecting prizes and the multiplayer slider all store their effects in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Globalization;

public class TournamentPanel : MonoBehaviour
{
    public UnityEngine.UI.Text TaskText;
    public UnityEngine.UI.Text TimerText;
    public UnityEngine.UI.Text PrizepoolSilverText;
    public UnityEngine.UI.Text PrizepoolGoldText;
    public Text ParticipantsNumText;
    public Image TrophyImage;

    public GameObject PanelGetPrizeTournament;
    public Text CongratulationText;
    public Sprite[] Trophies; //ilustracje za miejsca w turnieju

    public Text[] WonPrizesText;
    public Text[] TrophiesText;
    public GameObject PanelCoins;
    public GameObject PanelJoin;
    public GameObject PanelEnter;
    public GameObject[] JoinBtns; //join buttons to chose in Tournament Panel lvl 0,1 x,y

    /// <summary>
    /// Seconds left in the current tournament, decremented each frame by UpdateTime.
    /// </summary>
    float TimeTimerToEnd = 0;
    /// <summary>
    /// Gates Update: it is set once tournament data parses and cleared when the timer runs out.
    /// </summary>
    bool isGetTournamentData = false;
    bool isTournamentJoined = false;
    /// <summary>
    /// Computed by GetPlayerTournaments and paid out by CollectPrizeLastTournament; they keep their
    /// last values between fetches.
    /// </summary>
    int SilverPrize = 0;
    int GoldPrize = 0;
    int LastTournamentID = 0;

    //mutiplayer Off/On
    public Slider MultiplayerSlider;
    public Text MultiplayerSliderText;

    /// <summary>
    /// A stored value other than OFF or ON leaves the slider at its inspector value. The label then
    /// follows the slider, and a slider value that is not exactly 0 or 1 leaves the label
    /// unchanged.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetString("MULTIPLAYER", "OFF") == "OFF")
        {
            MultiplayerSlider.value = 0f;
        }
        if (PlayerPrefs.GetString("MULTIPLAYER", "OFF") == "ON")
        {
            MultiplayerSlider.value = 1f;
        }

        if (MultiplayerSlider.value == 0f) //dostosowanie off/on do domyślnych wartości
        {
            MultiplayerSliderText.text = "Off";
        }
        if (MultiplayerSlider.value == 1f)
        {
            MultiplayerSliderText.text = "On";
        }
    }
    public void MultiplayerSwitch() //wlaczanie / wylaczanie multiplayera
    {
        Debug.Log("switch multiplayer");
        // Only the exact values 0 and 1 save anything; any value in between changes neither the
        // stored setting nor the label.
        if (MultiplayerSlider.value == 0f)
        {
            PlayerPrefs.SetString("MULTIPLAYER", "OFF");
            MultiplayerSliderText.text = "Off";
        }
        if (MultiplayerSlider.value == 1f)
        {
            PlayerPrefs.SetString("MULTIPLAYER", "ON");
            MultiplayerSliderText.text = "On";
        }
    }


    void Update()
    {
        if (isGetTournamentData)
            UpdateTime();
    }

    void OnEnable()
    {
        // Both fetches run side by side each time the panel is shown, so reopening it refreshes
        // all tournament data.
        StartCoroutine(GetTournamentData());
        StartCoroutine(GetPlayerTournaments());
    }

    void OpenBuyCoinsPanel()
    {
        //otworz okno z zakupem złombola
        PanelCoins.SetActive(true);
        // Hides this panel so that the coin panel replaces it.
        this.gameObject.SetActive(false);
    }

    //click w przycisk
    public void JoinBtn(string fee_type)
    {
        // Balance checks use the same fee that is sent with the request: 10 silver or 1 gold. The
        // fee is not taken here; JoinTournament deducts it only after the server confirms the
        // join. Unknown fee types do nothing.
        switch (fee_type)
        {
            case "FREE":
                StartCoroutine(JoinTournament(fee_type, 0)); //join z biletem darmowym
                break;
            case "SILVER":
                if (PlayerPrefs.GetInt(fee_type + "_COINS", 0) < 10)
                {
                    OpenBuyCoinsPanel();
                    return;
                }
                StartCoroutine(JoinTournament(fee_type, 10)); //join z biletem srebrny
                break;
            case "GOLD":
                if (PlayerPrefs.GetInt(fee_type + "_COINS", 0) < 1)
                {
                    OpenBuyCoinsPanel();
                    return;
                }
                StartCoroutine(JoinTournament(fee_type, 1)); //join z biletem złotym
                break;
        }
    }

    public void EnterTournament()
    {
        if (FindObjectOfType<Analitics>() != null)
            FindObjectOfType<Analitics>().LogSelectOption("Enter to tournament", "Enter to tournament", "Enter to tournament");
        // Loads the scene at build index 11 through the legacy Application.LoadLevel call.
        Application.LoadLevel(11); //load scene with tournament gameplay
    }

    #region CONNECTION


    IEnumerator JoinTournament(string fee_type, int fee_value)
    {
        // Both panels stay hidden while the request runs; a later successful GetTournamentData is
        // what shows one of them again.
        PanelJoin.SetActive(false);
        PanelEnter.SetActive(false);
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "JOIN_TOURNAMENT");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1));
        form.AddField("FEE_TYPE", fee_type);
        form.AddField("FEE_VALUE", fee_value);
        WWW download = new WWW(url, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);
            // JOINED means the entry was accepted, so the fee is deducted locally and the data
            // refreshed. ENTER sends the player straight into the tournament scene. Any other
            // reply changes nothing beyond logging.
            if (download.text == "JOINED") //pobrano turniej poprawnie
            {
                if (fee_type != "FREE")
                {
                    int new_cash = PlayerPrefs.GetInt(fee_type + "_COINS", 0) - fee_value;
                    PlayerPrefs.SetInt(fee_type + "_COINS", new_cash);
                    StartCoroutine(GetTournamentData()); //odśwież informację o turnieju tj samym komunikatem
                    FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
                    GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
                }
                else if (fee_type == "FREE")
                {
                    StartCoroutine(GetTournamentData());
                }

            }
            else if (download.text == "ENTER")
            {
                EnterTournament();
            }
        }
        // Logged whatever the reply was, including download errors.
        if (FindObjectOfType<Analitics>() != null)
            FindObjectOfType<Analitics>().LogSelectOption("Join to tournament", "Join to tournament", "Join to tournament");
    }

    IEnumerator GetPlayerTournaments()
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "GET_PLAYER_TOURNAMENTS");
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
            // Reply positions: 0 to 2 are trophy counts, 3 is the player's place in the last
            // tournament (-1 when there is no prize), 4 and 5 are its silver and gold pools, and 6
            // is its id.
            string[] item_tab = download.text.Split("*"[0]);
            TrophiesText[0].text = item_tab[0];
            TrophiesText[1].text = item_tab[1];
            TrophiesText[2].text = item_tab[2];
            if (item_tab[3] != null && item_tab[3] != "-1") //jeżeli jest wartość -1 w tej kolumnie to nie bierzemy gracza do nagród
            {
                PanelGetPrizeTournament.SetActive(true);
                // First place takes 70%, second 20% and third 10% of each pool, truncated toward
                // zero. Example: a 25-silver pool at third place gives 2, and a 3-gold pool gives
                // 0, which the floor below raises to 1. A place other than 1 to 3 keeps the
                // previous prize values.
                switch (item_tab[3])
                {
                    case "1":
                        CongratulationText.text = LanguageManager.Instance.GetText("WON_CONGRAT_BACK_1");
                        SilverPrize = (int)(float.Parse(item_tab[4], CultureInfo.InvariantCulture) * 0.7f);
                        GoldPrize = (int)(float.Parse(item_tab[5], CultureInfo.InvariantCulture) * 0.7f);
                        TrophyImage.sprite = Trophies[0];
                        break;
                    case "2":
                        CongratulationText.text = LanguageManager.Instance.GetText("WON_CONGRAT_BACK_2");
                        SilverPrize = (int)(float.Parse(item_tab[4], CultureInfo.InvariantCulture) * 0.2f);
                        GoldPrize = (int)(float.Parse(item_tab[5], CultureInfo.InvariantCulture) * 0.2f);
                        TrophyImage.sprite = Trophies[1];
                        break;
                    case "3":
                        CongratulationText.text = LanguageManager.Instance.GetText("WON_CONGRAT_BACK_3");
                        SilverPrize = (int)(float.Parse(item_tab[4], CultureInfo.InvariantCulture) * 0.1f);
                        GoldPrize = (int)(float.Parse(item_tab[5], CultureInfo.InvariantCulture) * 0.1f);
                        TrophyImage.sprite = Trophies[2];
                        break;
                }
                // Each prize shown is at least one coin of its kind.
                if (SilverPrize <= 0)
                {
                    SilverPrize = 1;
                }
                if (GoldPrize <= 0)
                {
                    GoldPrize = 1;
                }
                WonPrizesText[0].text = SilverPrize.ToString();
                WonPrizesText[1].text = GoldPrize.ToString();
                // Stored so that SendPrizeReceived can tell the server which tournament was paid.
                LastTournamentID = int.Parse(item_tab[6]);
            }
        }
    }

    /// <summary>
    /// Credits the prizes locally first and then reports collection to the server; the panel closes
    /// whether or not that report succeeds.
    /// </summary>
    public void CollectPrizeLastTournament()
    {
        int curCoinsSilver = PlayerPrefs.GetInt("SILVER_COINS", 0) + SilverPrize;
        PlayerPrefs.SetInt("SILVER_COINS", curCoinsSilver);

        int curCoinsGold = PlayerPrefs.GetInt("GOLD_COINS", 0) + GoldPrize;
        PlayerPrefs.SetInt("GOLD_COINS", curCoinsGold);
        FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
        GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
        StartCoroutine(SendPrizeReceived());
        PanelGetPrizeTournament.SetActive(false);
        if (FindObjectOfType<Analitics>() != null)
            FindObjectOfType<Analitics>().LogSelectOption("Collect prize from back tournament", "Collect prize from back tournament", "Collect prize from back tournament");
    }

    IEnumerator SendPrizeReceived()
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "SET_CURRENT_TOURNAMENT_PRIZE_RECEIVED");
        form.AddField("USER_ID", PlayerPrefs.GetInt("USER_ID", -1));
        form.AddField("TOURNAMENT_ID", LastTournamentID);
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
    /// Every request in this class posts its form to this address.
    /// </summary>
    public string url = "http://www.fishing-server.example/GoFishing3DTheRealFishing/Tournament/connector.php";
    /// <summary>
    /// Reply positions: 0 is the end time and 6 the current time, whose difference gives the
    /// countdown in seconds. Position 1 is participants, 2 and 3 are prize pools, 4 is the task
    /// index and 5 shows whether the player has joined. An empty first field leaves the panel as it
    /// was, with the timer stopped.
    /// </summary>
    IEnumerator GetTournamentData()
    {
        WWWForm form = new WWWForm();
        form.AddField("QUERY", "GET_CURRENT_TOURNAMENT_DATA");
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
            string[] item_tab = download.text.Split("*"[0]);
            if (!string.IsNullOrEmpty(item_tab[0]))
            {
                // Example: an end time of 1000 and a current time of 400 give 600 seconds, shown
                // as 00:10:00.
                TimeTimerToEnd = int.Parse(item_tab[0]) - int.Parse(item_tab[6]);
                ParticipantsNumText.text = item_tab[1];
                PrizepoolSilverText.text = item_tab[2];
                PrizepoolGoldText.text = item_tab[3];

                // A task index outside 0 to 2 leaves the previous task text in place.
                switch (item_tab[4])
                {
                    case "0":
                        TaskText.text = LanguageManager.Instance.GetText("TASK_0");
                        break;
                    case "1":
                        TaskText.text = LanguageManager.Instance.GetText("TASK_1");
                        break;
                    case "2":
                        TaskText.text = LanguageManager.Instance.GetText("TASK_2");
                        break;
                }
                PanelJoin.SetActive(false);
                PanelEnter.SetActive(false);
                // All join buttons are hidden first. Then level 0 players get only button 0, and
                // players above level 0 get buttons 1 and 2.
                JoinBtns[0].SetActive(false);
                JoinBtns[1].SetActive(false);
                JoinBtns[2].SetActive(false);
                if (item_tab[5] == "0") //player don't join to tournament
                {
                    PanelJoin.SetActive(true);
                    if (PlayerPrefs.GetInt("LEVEL", 0) > 0)
                    {
                        JoinBtns[1].SetActive(true);
                        JoinBtns[2].SetActive(true);
                    }
                    else
                        JoinBtns[0].SetActive(true);

                }
                if (item_tab[5] == "1") //player join to tournament
                {
                    isTournamentJoined = true;
                    PanelEnter.SetActive(true);
                }
                isGetTournamentData = true;
            }
        }
    }
    #endregion


    /// <summary>
    /// Shows the hours, minutes and seconds of the remaining time; whole days are not shown, so
    /// 90000 seconds reads 01:00:00.
    /// </summary>
    void UpdateTime()
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds(TimeTimerToEnd);
        string timestring = string.Format("{0:D2}:{1:D2}:{2:D2}",
                           t.Hours, t.Minutes, t.Seconds);
        TimerText.text = timestring;

        TimeTimerToEnd -= Time.deltaTime;
        // Clearing the flag first stops Update from calling here again, so only one pair of
        // refetches starts. GetTournamentData sets the flag back once new data parses.
        if (TimeTimerToEnd <= 0f)
        {
            //timer off, odśwież informacje o turnieju
            isGetTournamentData = false;
            StartCoroutine(GetTournamentData());
            StartCoroutine(GetPlayerTournaments());
        }

    }
}
