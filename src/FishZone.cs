using UnityEngine;

/// <summary>
/// An area of water holding extra species. inRange is true while the lure end ("LinePointEnd") is
/// within Radius of the zone, measured flat; MainGameScript then adds Fishes to what can bite.
/// </summary>
public class FishZone : MonoBehaviour {

	public MainGameScript.FishesData[] Fishes;
	public float Radius = 10f;
	public bool inRange = false;

	void Update () {
		GameObject linepoint_ref = GameObject.Find("LinePointEnd");
		if(linepoint_ref == null)
		{
			inRange = false;
			return;
		}
		Vector3 lp = new Vector3(linepoint_ref.transform.position.x, 0f, linepoint_ref.transform.position.z);
		Vector3 zp = new Vector3(transform.position.x, 0f, transform.position.z);
		inRange = Vector3.Distance(lp, zp) <= Radius;
	}
}
