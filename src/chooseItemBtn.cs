using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the icon, count and size labels of an item button. It has no behaviour of its own.
/// </summary>
public class chooseItemBtn : MonoBehaviour {
    public Image Icon;
    public Text TextCount;
    public Text TextSize;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
