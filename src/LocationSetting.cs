using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds per-location points for the boat and placement, and the location icons.
/// </summary>
public class LocationSetting : MonoBehaviour {
	public Transform BoatPoint;
	public Transform[] PlacePoint;
	//Icon for Choose_Location_Menu Scene or use start image from Map
	public Sprite[] LocationsIcon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
