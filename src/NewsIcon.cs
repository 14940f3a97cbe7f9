/*
 * Shows NewsLabel until this news item is marked seen, tracked by a PlayerPrefs int under Type +
 * "_btn_" + NewsId where 0 or missing means unseen.
 */
using System;
using UnityEngine;

public class NewsIcon: MonoBehaviour {

	public int NewsId;
    public GameObject NewsLabel;
    public String Type = "Others";

    // Use this for initialization
    void Start () {
	    if(PlayerPrefs.GetInt(Type + "_btn_" + NewsId, 0) == 0)
        {
            NewsLabel.SetActive(true);
        } else
        {
            NewsLabel.SetActive(false);
        }
	}
	
	public void SetStatusSee() {
        if (PlayerPrefs.GetInt(Type + "_btn_" + NewsId, 0) == 0)
        {
            // This only stores the flag, so the label stays visible until the next Start reads it.
            PlayerPrefs.SetInt(Type + "_btn_" + NewsId, 1);
        }
    }

    void Update () {
	
	}
}
