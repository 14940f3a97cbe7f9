/*
 * Drives one card in the location menu. Start shows the localized name and description, then
 * either the start button for unlocked locations or an unlock panel with silver and gold prices.
 * Unlocked ids are kept in the LOCATIONS pref as a ';'-separated list, and BuyLicence appends to
 * it after checking and deducting coins.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocationView : MonoBehaviour {
	public int location_ID;
	public string Name;
	public string Description_en;
	public string Description_pl;
	public int Level_req;
	public int Licence_cost_silver;
	public int Licence_cost_gold;
	public GameObject StartBtn;
	public GameObject UnlockPanel;
	public Text Name_text;
	public Text Description_text;
	public Text PriceSilver_text;

	public GameObject PriceSilver_buy_btn;
	public Text PriceGold_text;
	public string LanguageKeyDescription;


	// when Player Click open Tabel in Choose Location Manu
	public void ChooseLocationBtn()
	{
			// open proper scene
			Application.LoadLevel(location_ID);
	}
	// Check is  location is unlock
	bool CheckUnlock()
	{
			// "2;5" unlocks ids 2 and 5. The default "2" makes location 2 count as unlocked
			// without a purchase, and every piece must parse as an int.
			string[] LocationList = PlayerPrefs.GetString("LOCATIONS","2").Split(";"[0]);
			for(int i=0;i<LocationList.Length;i++)
			{
					if(int.Parse(LocationList[i])==location_ID)
					{
							return true;
					}

			}
			// Location not have unlock
			return false;
	}
	void CheckLocationUnlockAndShowBuyPanel()
	{
			if(CheckUnlock())
			{
					StartBtn.SetActive(true);
					UnlockPanel.SetActive(false);
			}
			else
			{
				StartBtn.SetActive(false);
				UnlockPanel.SetActive(true);
						// check users level
						if(Level_req<=PlayerPrefs.GetInt("LEVEL",0))
						{
							PriceSilver_buy_btn.SetActive(true);
							// The singular "COIN" text is used only for a cost of exactly 1.
							if(Licence_cost_silver==1)
							{
								PriceSilver_text.text = Licence_cost_silver.ToString()+" "+LanguageManager.Instance.GetText("COIN");
							}
							else
							{
								PriceSilver_text.text = Licence_cost_silver.ToString()+" "+LanguageManager.Instance.GetText("COINS");
							}
						}
						else
						{
							PriceSilver_buy_btn.SetActive(false);
							PriceSilver_text.text = LanguageManager.Instance.GetText("LEVEL_REQUIRED")+" "+Level_req.ToString();
						}
						// Gold text
						if(Licence_cost_gold ==1)
						{
								PriceGold_text.text = Licence_cost_gold.ToString()+" "+LanguageManager.Instance.GetText("COIN");
						}
						else
						{
								PriceGold_text.text = Licence_cost_gold.ToString()+" "+LanguageManager.Instance.GetText("COINS");
						}
		}
	}
	public void BuyLicence(string coins_type)
	{
		// Read once before either branch, so the stored list only grows by this location's id.
		string loc_string = PlayerPrefs.GetString("LOCATIONS","2");
		if(coins_type=="SILVER")
		{
				if( PlayerPrefs.GetInt("LEVEL",0)<Level_req)
				{
						return;
				}
				if(PlayerPrefs.GetInt("SILVER_COINS",0)<Licence_cost_silver)
				{
						return;
				}
				// Appends the id, e.g. "2" becomes "2;7" for location 7.
				loc_string +=";"+location_ID.ToString();
				PlayerPrefs.SetString("LOCATIONS",loc_string);
				/// pay for licence
				PlayerPrefs.SetInt("SILVER_COINS",PlayerPrefs.GetInt("SILVER_COINS",0)-Licence_cost_silver);
				FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
				// Re-checks the unlock state so the card switches from the buy panel to the start
				// button.
				CheckLocationUnlockAndShowBuyPanel();
				GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
		}

		if(coins_type=="GOLD")
		{
				
				if(PlayerPrefs.GetInt("GOLD_COINS",0)<Licence_cost_gold)
				{
						return;
				}
				loc_string +=";"+location_ID.ToString();
				PlayerPrefs.SetString("LOCATIONS",loc_string);
				/// pay for licence
				PlayerPrefs.SetInt("GOLD_COINS",PlayerPrefs.GetInt("GOLD_COINS",0)-Licence_cost_gold);
				FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
				CheckLocationUnlockAndShowBuyPanel();
				GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
		}
	}
	void Start () {
			Name_text.text = Name;
			// Description_en only decides whether a description is shown; the text comes from
			// LanguageKeyDescription.
			if(Description_en!=string.Empty)
			{
				Description_text.text =  LanguageManager.Instance.GetText(LanguageKeyDescription);
			}
			else
			{
				Description_text.text = string.Empty;
			}
					
			//Check is Location is Unlock amd show buy tabel or Start game Button
			CheckLocationUnlockAndShowBuyPanel();

	}
	
	// Update is called one
	void Update () {
	
	}
}
