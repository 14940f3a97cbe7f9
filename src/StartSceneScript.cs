/*
 * Drives the start screen. RefreshTexts fills the stat labels from PlayerPrefs and the Store
 * script. Each button handler logs an event through Analitics when one exists, then quits, opens a
 * web page, loads a scene or wipes saved data. Play saves the chosen human type under HUMAN before
 * loading scene 1, so the next scene can read it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StartSceneScript : MonoBehaviour {

    public Store StoreScript;
    public Text StartLevelTxt;
    public Text StartExpTxt;
    public Text StartFishTxt;
    public Text StartFishWeightTxt;
    public Text StartPointsTxt;

    // Use this for initialization
    void Start () {
        RefreshTexts();
    }

    public void RefreshTexts()
    {
        // Experience shows as current over maximum, so EXP 40 at a level whose GetMaxLevelExp
        // returns 100 prints 40 / 100.
        int maxExp = StoreScript.GetMaxLevelExp(PlayerPrefs.GetInt("LEVEL", 0));
        StartLevelTxt.text = LanguageManager.Instance.GetText("LEVEL") + " " + PlayerPrefs.GetInt("LEVEL", 0);
        StartExpTxt.text = LanguageManager.Instance.GetText("EXPERIENCE") + " " + PlayerPrefs.GetInt("EXP", 0) + " / " + maxExp;
        StartFishTxt.text = LanguageManager.Instance.GetText("TOTAL_FISH") + " " + PlayerPrefs.GetInt("TOTAL_FISH", 0);
        // F2 keeps two decimals, so a saved 3.456 shows as 3.46kg.
        StartFishWeightTxt.text = LanguageManager.Instance.GetText("TOTAL_FISH_WEIGHT") + " " + PlayerPrefs.GetFloat("TOTAL_FISH_WEIGHT", 0).ToString("F2") + "kg";
        StartPointsTxt.text = LanguageManager.Instance.GetText("TOTAL_SCORE") + " " + StoreScript.GetScore();
    }

    public void QuiteGame() {
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Quite Game Btn", "Quite Game Btn", "Quite Game Btn");
        }
        Application.Quit();
    }

    public void MoreGamesBtn()
    {
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("More Games", "More games Button", "Player more game press button");
        }

        Application.OpenURL("http://games-studio.example/");
    }

    public void LoadLeaderBoardScene()
    {
        // The scene at build index 9 is loaded, so this depends on the build order.
        Application.LoadLevel(9);
    }

    public void Rate()
    {
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Rate Game", "Rate Button", "Player rate button game");
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gofishing3d_real_fishing");
    }

    public void Restore()
    {
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Restore Game", "Restore Button", "Player restore button game");
        }

        // DeleteAll erases every saved key, including level, coins and stats; calling Start again
        // redraws the labels with their defaults.
        PlayerPrefs.DeleteAll();
        Start();
    }

    public void Play(String human_type)
    {
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Human Type", "Human Type Button", "Player play by " + human_type);
        }

        // This second event records the saved user name, which defaults to Angler, and both coin
        // balances.
        if (FindObjectOfType<Analitics>() != null)
        {
            FindObjectOfType<Analitics>().LogSelectOption("Play Game", "_user:" +  PlayerPrefs.GetString("USER_NAME", "Angler"), "Coins silver:" + PlayerPrefs.GetInt("SILVER_COINS", 0) + " Coins gold:" + PlayerPrefs.GetInt("GOLD_COINS", 0));
        }

        PlayerPrefs.SetString("HUMAN", human_type);
        Application.LoadLevel(1);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
