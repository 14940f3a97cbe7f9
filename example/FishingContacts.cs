// Host: reports on the lake what Unity's physics and renderer would (the engine stand-in detects no
// contact and draws nothing): the lure end dipping into the water (or hitting the shore), the cast
// marker lying on the shore, the angler stepping into the water or standing on the shore, the boat
// running aground, and VisableObject coming into or out of the main camera's view.
// The shore is everything before FishingScene.ShoreZ; the water's surface is y = 0.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class FishingContacts : MonoBehaviour
{
	GameObject water, terrain;
	bool lureIn, markerOnShore, boatAground;
	readonly Dictionary<VisableObject, bool> inView = new Dictionary<VisableObject, bool>();

	static bool OnShore(Vector3 p) => p.z < FishingScene.ShoreZ;

	// Calls the message on each enabled script of go that has it, as Unity's physics does.
	static void Report(GameObject go, string message, object contact)
	{
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && script.enabled) m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { contact });
		}
	}

	void Start()
	{
		water = GameObject.Find("Water");
		terrain = GameObject.Find("Terrain");
	}

	void FixedUpdate()
	{
		GameObject lure = GameObject.Find("LinePointEnd");
		if (lure != null)
		{
			bool inNow = lure.transform.position.y <= 0f;
			GameObject surface = OnShore(lure.transform.position) ? terrain : water;
			if (inNow != lureIn) Report(lure, inNow ? "OnCollisionEnter" : "OnCollisionExit", new Collision(surface));
			lureIn = inNow;
		}

		GameObject marker = GameObject.Find("DestPointTrow");
		if (marker != null)
		{
			bool onShore = OnShore(marker.transform.position);
			if (onShore) Report(marker, "OnCollisionStay", new Collision(terrain));
			else if (markerOnShore) Report(marker, "OnCollisionExit", new Collision(terrain));
			markerOnShore = onShore;
		}

		Boat boat = FindObjectOfType<Boat>();
		Human human = FindObjectOfType<Human>();
		// The angler's controller touches the ground it walks on (or the water past the shore);
		// aboard, the boat carries it.
		if (human != null && boat == null)
			Report(human.gameObject, "OnControllerColliderHit", new ControllerColliderHit(OnShore(human.transform.position) ? terrain : water));
		if (boat != null)
		{
			bool aground = OnShore(boat.transform.position + boat.transform.forward);
			if (aground) Report(boat.gameObject, boatAground ? "OnCollisionStay" : "OnCollisionEnter", new Collision(terrain));
			else if (boatAground) Report(boat.gameObject, "OnCollisionExit", new Collision(terrain));
			boatAground = aground;
		}
	}

	void LateUpdate()
	{
		Camera view = Camera.main;
		if (view == null) return;
		foreach (VisableObject item in FindObjectsOfType<VisableObject>())
		{
			// As in Unity, an object whose renderer is switched off is never seen.
			Vector3 p = view.WorldToScreenPoint(item.transform.position);
			bool seen = item.GetComponent<Renderer>().enabled && p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			bool before;
			if (!inView.TryGetValue(item, out before) || before != seen)
				Report(item.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			inView[item] = seen;
		}
	}
}
