/*
 * Shows one store item and buys it with silver or gold coins, using the item's kind, id, prices
 * and quantity set on the component. Item_type doubles as the PlayerPrefs key holding that kind's
 * inventory, so a purchase rewrites that key through AddItemToPrefs. Coins are deducted only after
 * the item is stored, and then the EquipmentAndStore panel is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreBuyPanel : MonoBehaviour
{
    /// <summary>
    /// Must match a PlayerPrefs inventory key such as RODS or LINES, because AddItemToPrefs reads
    /// and writes the inventory by that name.
    /// </summary>
    public string Item_type;
    public int SilverCostValue;
    public int GoldCostValue;
    public int LevelReq;
    public int Id = -1;
    public int Quantity = -1;

    public Image ItemImage;
    public Text NameItem;
    public Text Description;
    public Text SilverCost;
    public Text GoldCost;
    public Text LevelRequired;

    public GameObject PanelError;
    public Text ErrorText;
    public GameObject SilverCoinBuyBtn;

    /// <summary>
    /// Inventory is a ';'-separated list of id*quantity pairs. Except for RODS and FLOATS, an entry
    /// with the same id has Quantity added to it; otherwise the first entry whose id is -1 is
    /// overwritten. Example: LINES "0*-1;-1*0", buying id 3 with Quantity 5, gives "0*-1;3*5", and
    /// buying again gives "0*-1;3*10". Returns false and writes nothing when neither step finds an
    /// entry.
    /// </summary>
    bool AddItemToPrefs(string type, int id)
    {
        string curdata = PlayerPrefs.GetString(type, "0*-1");
        string[] tabs = curdata.Split(";"[0]);
        if (type != "RODS" && type != "FLOATS")
            for (int i = 0; i < tabs.Length; i++)
            {
                string[] item_tab = tabs[i].Split("*"[0]);
                if (int.Parse(item_tab[0]) == id)
                {
                    item_tab[1] = (int.Parse(item_tab[1]) + Quantity).ToString();
                    string items_string = string.Join("*", item_tab);
                    tabs[i] = items_string;

                    string data_str = string.Join(";", tabs);
                    PlayerPrefs.SetString(type, data_str);
                    return true;
                }
            }
        for (int i = 0; i < tabs.Length; i++)
        {
            string[] item_tab = tabs[i].Split("*"[0]);
            if (int.Parse(item_tab[0]) == -1)
            {
                item_tab[0] = id.ToString();
                item_tab[1] = Quantity.ToString();
                string items_string = string.Join("*", item_tab);
                tabs[i] = items_string;

                string data_str = string.Join(";", tabs);
                PlayerPrefs.SetString(type, data_str);
                return true;
            }
        }
        return false;
    }

    public void BuySilver()
    {
        // Too few coins shows the error panel with the buy-more-coins button. A failed add shows a
        // different error with that button hidden, and no coins are taken.
        if (PlayerPrefs.GetInt("SILVER_COINS", 0) < SilverCostValue)
        {
            PanelError.SetActive(true);
            ErrorText.text = LanguageManager.Instance.GetText("ERROR_BUY_COINS");
            FindObjectOfType<EquipmentAndStore>().MoreCoinsBtnBtn.SetActive(true);
            return;
        }
        bool result = AddItemToPrefs(Item_type, Id);
        if (!result)
        {
            PanelError.SetActive(true);
            ErrorText.text = LanguageManager.Instance.GetText("ERROR_BUY");
            FindObjectOfType<EquipmentAndStore>().MoreCoinsBtnBtn.SetActive(false);
            return;
        }
        // Reads the balance again and subtracts the price only after the item was written to its
        // inventory key.
        PlayerPrefs.SetInt("SILVER_COINS", PlayerPrefs.GetInt("SILVER_COINS", 0) - SilverCostValue);
        Debug.Log(PlayerPrefs.GetString(Item_type));
        FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
        FindObjectOfType<EquipmentAndStore>().ShowEquipmentItem(Item_type);
        GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
    }

    public void BuyGold()
    {
        if (PlayerPrefs.GetInt("GOLD_COINS", 0) < GoldCostValue)
        {
            PanelError.SetActive(true);
            ErrorText.text = LanguageManager.Instance.GetText("ERROR_BUY_COINS");
            FindObjectOfType<EquipmentAndStore>().MoreCoinsBtnBtn.SetActive(true);
            return;
        }
        bool result = AddItemToPrefs(Item_type, Id);
        if (!result)
        {
            PanelError.SetActive(true);
            ErrorText.text = LanguageManager.Instance.GetText("ERROR_BUY");
            FindObjectOfType<EquipmentAndStore>().MoreCoinsBtnBtn.SetActive(false);
            return;
        }
        PlayerPrefs.SetInt("GOLD_COINS", PlayerPrefs.GetInt("GOLD_COINS", 0) - GoldCostValue);
        Debug.Log(PlayerPrefs.GetString(Item_type));
        FindObjectOfType<EquipmentAndStore>().ShowCoinsvalues();
        FindObjectOfType<EquipmentAndStore>().ShowEquipmentItem(Item_type);
        GameObject.Find("CashOutSound").GetComponent<AudioSource>().Play();
        if (FindObjectOfType<Analitics>() != null)
            FindObjectOfType<Analitics>().LogSelectOption("Player Buy", "Buy Item", "Typ: " + Item_type + " gold coins:" + PlayerPrefs.GetInt("GOLD_COINS", 0));
    }

    void Start()
    {
        Debug.Log(PlayerPrefs.GetString(Item_type));
    }

    void Update()
    {

    }
}
