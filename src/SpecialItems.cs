/*
 * Swaps a special-item button for an instance of its matching prefab. The first button stays
 * hidden while an object named SettingsPanel exists or the spawned item is alive.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialItems : MonoBehaviour {

    public GameObject[] SpecialItemsButtons;
    public GameObject[] SpecialItem;
    private GameObject Item;

    public void ShowItem(int index)
    {
        this.SpecialItemsButtons[index].SetActive(false);
        // The instance goes under this object's parent and is moved last, so it draws above its
        // siblings; Item holds only the latest instance.
        Item = (GameObject) Instantiate(this.SpecialItem[index], this.SpecialItem[index].transform.position, this.SpecialItem[index].transform.rotation);
        Item.transform.SetParent(this.gameObject.transform.parent);
        Item.transform.SetAsLastSibling();
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(GameObject.Find("SettingsPanel") != null)
        {
            if (this.SpecialItemsButtons[0].activeSelf)
            {
                this.SpecialItemsButtons[0].SetActive(false);
            }
        }

        if (Item == null && GameObject.Find("SettingsPanel") == null)
        {
            this.SpecialItemsButtons[0].SetActive(true);
        }
    }
}
