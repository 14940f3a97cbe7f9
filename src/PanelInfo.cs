/*
 * Fills and shows a reward popup for a level-up or a new fish record, and stores the reward in
 * prize_gold. OkBtn then adds that amount to the saved GOLD_COINS, plays this object's audio clip
 * at the main camera and has MainGameScript refresh its footer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelInfo : MonoBehaviour {

    public GameObject Container;
    public Text Title;
    public Text Description;
    public int prize_gold = 5;

    public void OkBtn () {

        PlayerPrefs.SetInt("GOLD_COINS", PlayerPrefs.GetInt("GOLD_COINS", 0) + prize_gold);
        AudioSource.PlayClipAtPoint(audio.clip, Camera.main.transform.position);
        FindObjectOfType<MainGameScript>().RefreshFooter();
	}

    public void ShowLevelUpInfo()
    {
        // The reward grows with the saved level, so level 4 gives 3 + 4 = 7 coins.
        prize_gold = 3 + PlayerPrefs.GetInt("LEVEL", 0);
        Container.SetActive(true);
        this.Title.text = LanguageManager.Instance.GetText("LEVEL_UP");

        Description.text = LanguageManager.Instance.GetText("LEVELED_UP") + " " + PlayerPrefs.GetInt("LEVEL", 0) + " " + LanguageManager.Instance.GetText("RECEIVED") + " " + prize_gold + " " + LanguageManager.Instance.GetText("GOLD_COINS") + "!";
    }

    public void ShowFishBeatRecord(String fish_name)
    {
        // A record pays a flat 3 coins, whatever the level.
        prize_gold = 3;
        Container.SetActive(true);
        this.Title.text = LanguageManager.Instance.GetText("NEW_RECORD") + " " + fish_name + "!";

        Description.text = LanguageManager.Instance.GetText("SET_NEW_RECORD") + " " + fish_name + "!\n" + LanguageManager.Instance.GetText("RECEIVED")+ " " + prize_gold + " Gold Coins!";
    }

    void Start()
    {
    }

    void Update () {
	}
}
