/*
 * Displays one owned item and edits the saved list of owned items that PlayerPrefs keeps under the
 * key named in Item_type, stored as ';'-separated "id*flag" entries. Removing an item overwrites
 * its entry with "-1*-1". Using an item first clears the flag of saved entries whose
 * Store.GameOthers match has the same type, then sets this entry's flag to 1. Both actions hide
 * this view and ask EquipmentAndStore to redraw the list for Item_type.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipItemView : MonoBehaviour {

    public string Item_type;

	public Image ItemImage;
	public Text NameItem;
    public Text Description;

    public GameObject RemoveBtn;
    public GameObject UseBtn;

    /// <summary>
    /// Stays -1 until assigned and is compared with the first field of each saved entry.
    /// </summary>
    public int Id = -1;
	public void RemoveItem(){
        // An Id of 0 is never removed; the call ends without touching saved data.
        if (Id == 0) return;
        string items = PlayerPrefs.GetString(Item_type, "0*-1");
        // For example, "3*1;5*0" splits into "3*1" and "5*0"; removing Id 5 saves "3*1;-1*-1".
        // int.Parse throws if an entry's first field is not a number.
        string[] items_res = items.Split(";"[0]);

        for (int i = 0; i < items_res.Length; i++)
        {
            string[] res = items_res[i].Split("*"[0]);
            if (int.Parse(res[0]) == Id)
            {
                // Overwriting instead of deleting keeps every other entry at its position.
                items_res[i] = "-1*-1";
                string new_items = string.Join(";", items_res);
                PlayerPrefs.SetString(Item_type, new_items);

                gameObject.SetActive(false);

                FindObjectOfType<EquipmentAndStore>().ShowEquipmentItem(Item_type);
                return;
            }
        }
    }

    /// <summary>
    /// For each saved entry whose id matches a GameOthers item of type type_other and whose flag is
    /// 1, sets the flag to 0. For example, "2*1;4*1" with both ids of that type becomes "2*0;4*0".
    /// The result is written under "OTHERS".
    /// </summary>
    private void UnUseOtherItems(string type_other)
    {
        string items = PlayerPrefs.GetString(Item_type, "0*1");
        string[] items_res = items.Split(";"[0]);
        Debug.Log(type_other);
        for (int i = 0; i < items_res.Length; i++)
        {
            string[] res = items_res[i].Split("*"[0]);
            for (int j = 0; j < FindObjectOfType<Store>().GameOthers.Length; j++)
            {
                if (FindObjectOfType<Store>().GameOthers[j].Id == int.Parse(res[0]) &&
                    type_other == FindObjectOfType<Store>().GameOthers[j].type)
                {
                    int isUsed = int.Parse(res[1]);
                    if(isUsed == 1)
                    {
                        res[1] = "0";
                        items_res[i] = string.Join("*", res);
                    }
                }
            }
        }
        var new_items = string.Join(";", items_res);
        PlayerPrefs.SetString("OTHERS", new_items);

    }

    /// <summary>
    /// Returns the type of the first GameOthers item with this Id, but only if that Id appears in
    /// the saved list; otherwise null.
    /// </summary>
    private string GetOtherItemType()
    {
        string items = PlayerPrefs.GetString(Item_type, "0*1");     // Prende tutti gli Others posseduti
        string[] items_res = items.Split(";"[0]);

        for (int i = 0; i < items_res.Length; i++)      // Scorro tutti gli Others posseduti
        {
            string[] res = items_res[i].Split("*"[0]);  // Prendo tutti i dati/valori degli Others
            if (int.Parse(res[0]) == Id)            // Se l'Id della lista res (dove sto scorrendo) è uguale all'Id dell'Other dell'oggetto
            {
                for (int j = 0; j < FindObjectOfType<Store>().GameOthers.Length; j++)     // Scorro tutti gli Others
                {
                    if (FindObjectOfType<Store>().GameOthers[j].Id == int.Parse(res[0]))      // Se trovo un oggetto con lo stesso id in tutti gli Others
                    {
                        return FindObjectOfType<Store>().GameOthers[j].type;      // Prendo quel tipo e lo restituisco
                    }
                }
            }
        }

        return null;
    }

    public void UseOthersItem(){
        // Runs before the list is read below, so when Item_type is "OTHERS" that read already
        // includes the cleared flags.
        UnUseOtherItems(GetOtherItemType());

        string items = PlayerPrefs.GetString(Item_type, "0*1");
        string[] items_res = items.Split(";"[0]);

        for (int i = 0; i < items_res.Length; i++)
        {
            string[] res = items_res[i].Split("*"[0]);
            if (int.Parse(res[0]) == Id)
            {
                for(int j = 0; j < FindObjectOfType<Store>().GameOthers.Length; j++)
                {
                    if(FindObjectOfType<Store>().GameOthers[j].Id == int.Parse(res[0]))
                    {
                        string o_type = GetOtherItemType();
                        if(o_type == "BOAT")          // Equip Boat
                        {
                            // An entry "7*0" becomes "7*1". Types other than BOAT and CLOTH leave
                            // saved data unchanged and keep the view visible.
                            items_res[i] = res[0] + "*1";
                            string new_items = string.Join(";", items_res);
                            PlayerPrefs.SetString(Item_type, new_items);

                            gameObject.SetActive(false);

                            FindObjectOfType<EquipmentAndStore>().ShowEquipmentItem(Item_type);
                            return;
                        }
                        else if (o_type == "CLOTH")   // Equip Cloth
                        {
                            items_res[i] = res[0] + "*1";
                            string new_items = string.Join(";", items_res);
                            PlayerPrefs.SetString(Item_type, new_items);

                            gameObject.SetActive(false);

                            var eqs = FindObjectOfType<EquipmentAndStore>();
                            eqs.ShowEquipmentItem(Item_type);

                            // Runs after the redraw so the worn cloth is applied once the list has
                            // been refreshed.
                            eqs.SetCloth();
                            return;
                        }
                    }
                }
               
            }
        }

        
    }

    void Start () {
	    
	}
	
	void Update () {
        // Checked every frame, so the Use button is hidden whenever this view shows a list other
        // than "OTHERS".
        if (Item_type != "OTHERS" && UseBtn.activeSelf) UseBtn.SetActive(false);
    }
}
