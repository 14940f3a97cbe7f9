/*
 * Sells one extra equipment slot for silver or gold coins that are stored in PlayerPrefs. A buy
 * method checks the balance and then appends an empty "-1*0" entry to the semicolon-separated
 * string under the key held in type. It then subtracts the cost and asks EquipmentAndStore to
 * redraw the coins and that equipment list. Finally it plays a sound and hides this offer, while
 * Start writes both prices into their labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddPlaceEquip : MonoBehaviour {

	public string type = "";
	public Text SilverCost;
	public Text GoldCost;
	public int SilverCostValue = 0;
	public int GoldCostValue = 0;
    public GameObject PanelError;
    public Text ErrorText;

	/// <summary>
	/// Differs from AddFreeSpaceEquip only in the default used when the key is missing, so a first
	/// purchase here stores "0*1;-1*0".
	/// </summary>
	void AddFreeSpaceEquipOthers(string type)
	{
		string ski_string = PlayerPrefs.GetString(type, "0*" + 1);
		string append_new_equipment = ski_string + ";-1*0";
		PlayerPrefs.SetString(type, append_new_equipment);
	}

	void AddFreeSpaceEquip(string type)
	{
		// With no saved value the result is "0*-1;-1*0"; otherwise the new entry goes after the
		// existing ones.
		string ski_string = PlayerPrefs.GetString(type, "0*" + -1);
		string append_new_equipment = ski_string + ";-1*0";
		PlayerPrefs.SetString(type, append_new_equipment);
	}

	public void BuySilver()
	{
        // A cost equal to the balance is allowed, and the error path changes no saved data.
        if (PlayerPrefs.GetInt("SILVER_COINS", 0) < SilverCostValue)
        {
            PanelError.SetActive(true);
            ErrorText.text = "Cannot buy this, you have not enough silver coins";
        }
        else
        {
            if (type == "OTHERS")
		    {
			    AddFreeSpaceEquipOthers(type);
		    }else{
			    AddFreeSpaceEquip(type);
		    }
		    // The balance is read again after the slot is stored, so the saved value drops by
		    // exactly SilverCostValue.
		    PlayerPrefs.SetInt("SILVER_COINS", PlayerPrefs.GetInt("SILVER_COINS", 0) - SilverCostValue);
		    FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
		    FindObjectOfType<EquipmentAndStore>().ShowEquipmentItem(type);
		    GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
		    gameObject.SetActive(false);
        }
	}

	public void BuyGold()
	{
        if (PlayerPrefs.GetInt("GOLD_COINS", 0) < GoldCostValue)
        {
            PanelError.SetActive(true);
            ErrorText.text = "Cannot buy this, you have not enough gold coins";
        }
        else
        {
            if (type == "OTHERS")
		    {
			    AddFreeSpaceEquipOthers(type);
		    }else{
			    AddFreeSpaceEquip(type);
		    }
		    PlayerPrefs.SetInt("GOLD_COINS", PlayerPrefs.GetInt("GOLD_COINS", 0) - GoldCostValue);
		    FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
		    FindObjectOfType<EquipmentAndStore>().ShowEquipmentItem(type);
		    GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
		    gameObject.SetActive(false);
        }
	}
	
	void Start () {
		SilverCost.text = SilverCostValue.ToString();
		GoldCost.text = GoldCostValue.ToString();
	}
	
	void Update () {
	
	}
}
