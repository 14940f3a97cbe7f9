/*
 * Displays another angler on this client. Each frame, PlayAnimations applies the public state
 * fields to the character: animation name, rod bend, spine angles, position and rotation. Start
 * sets the name label, loads a flag texture from Resources by CountryCode, and applies a cloth
 * material from the Store. ShowBoat creates a boat on its first call and moves it on later calls.
 * ShowCoughtFish spawns a fish copy that flies to the left hand until the animation leaves
 * "getfish".
 */
using UnityEngine;

public class HumanClient : MonoBehaviour {

	public string Id;
	public string ClientName = "Client";
	public ClientRod Rod_client;
	public Animator Anims;
	public string CurrentAnimNamePlay = "Stand";

	public Transform RotSpline;
	public Transform RotSplineDown;
	public Transform LeftHandPoint;
	public Renderer ClothObj;
	public Renderer RodObj;
	public float x_spline_human_rot;
	public float y_spline_human_rot;
	public bool isRolling;
	public float TimeOut;

	public string CountryCode;
	public byte CurrentLevel;

	public float CurrentRodBowing;
	public Vector3 CurrentPosition;
	public float Rotation;

	public TextMesh ClientNametext;
	public Renderer ClientFlagMaterial;
	public GameObject CoughtFish;
	public GameObject BoatObject;

	public int client_human_type;
	public int cloth_id;

	void Start () {
		 ClientNametext.text = ClientName;
		//CreateFlag
		ClientFlagMaterial.material.mainTexture = Resources.Load(CountryCode) as Texture2D;
		
		//CreateCloth
		SetCloth ();
	}

	private void SetCloth()
	{
		Store someStore = (Store) FindObjectOfType(typeof(Store));
		// get objects of clothes from store
		for (int i = 0; i < someStore.GameOthers.Length; i++) {
			// Every GameOthers entry is checked, so if several share cloth_id the last one wins; a
			// client_human_type other than 0 or 1 leaves the material unchanged.
			if (someStore.GameOthers[i].Id == cloth_id) {
					if (client_human_type == 0) {
							ClothObj.material =someStore.GameOthers[i].cloth_material_male;
					}
					if (client_human_type == 1) {
							ClothObj.material = someStore.GameOthers[i].cloth_material_female;
					}
			}
		}
	}

	public void SetRod(int rod_id)
	{
		Store someStore = (Store) FindObjectOfType(typeof(Store));
		
		for (int i = 0; i < someStore.GameRods.Length; i++) {
			if (someStore.GameRods[i].Id == rod_id) {
				RodObj.material =someStore.GameRods[i].RodMaterial;
			}
		}
		
	}

	public void ShowBoat(int boat_id, float speed, Vector3 BoatPosition, float BoatRotation)
	{
		if (BoatObject != null) {
				// Moves the boat a fraction of 5*deltaTime of the way to the target each call,
				// about 0.083 at 60 fps, so it eases toward the sent position rather than jumping.
				BoatObject.transform.position = Vector3.Lerp (BoatObject.transform.position,BoatPosition,Time.deltaTime*5);
		   
				BoatObject.GetComponent<ClientBoat> ().speed = speed;
				BoatObject.transform.localEulerAngles = new Vector3 (BoatObject.transform.localEulerAngles.x, BoatRotation, BoatObject.transform.localEulerAngles.z);
				// A moving boat (speed > 0) seats the angler at SitPoint and a stopped one at
				// FishingPoint; boats without a FishingPoint always use SitPoint.
				if (BoatObject.GetComponent<ClientBoat> ().FishingPoint != null)
				{
						if(speed>0)
						{
							transform.position =  BoatObject.GetComponent<ClientBoat> ().SitPoint.position;
						}
						else
						{
							transform.position =  BoatObject.GetComponent<ClientBoat> ().FishingPoint.position;
						}
				} else 
				{
					transform.position = BoatObject.GetComponent<ClientBoat> ().SitPoint.position;
				}
				if(speed>0)
				{
					Rod_client.HideShow(false);
				}
				else
				{
					Rod_client.HideShow(true);
				}
				// An existing boat is only updated; the code below runs only when no boat exists
				// yet or PlayAnimations has destroyed the previous one.
				return;
		}

		GameObject SelectedBoat;
		// Falls back to BoatsGameObj[1] when the requested slot is empty, so index 1 must hold a
		// prefab.
		if (FindObjectOfType<MultiplayerScript>().BoatsGameObj[boat_id] != null) {
						SelectedBoat = FindObjectOfType<MultiplayerScript> ().BoatsGameObj [boat_id];
				} else {
						SelectedBoat = FindObjectOfType<MultiplayerScript> ().BoatsGameObj [1];
				}

		BoatObject = (GameObject)Instantiate(SelectedBoat,BoatPosition,Quaternion.identity);
		if (BoatObject == null) {
		
				return;
		}
		BoatObject.GetComponent<ClientBoat> ().speed = speed;
		BoatObject.transform.localEulerAngles = new Vector3 (BoatObject.transform.localEulerAngles.x, BoatRotation, BoatObject.transform.localEulerAngles.z);
		// Seats the angler and seeds CurrentPosition so the distance check in PlayAnimations does
		// not destroy the new boat or snap the angler away from it.
		CurrentPosition =BoatObject.GetComponent<ClientBoat>().SitPoint.position;
		transform.position = CurrentPosition;
		Debug.Log("Create Boat");
	}

	public void ShowCoughtFish(int fish_id, float fish_scale, Vector3 StartPosition)
	{
		// is getting fish or fish is catch in this moment
				if (CoughtFish != null) {
						// Only one caught fish is shown at a time; later calls are ignored until
						// PlayAnimations destroys it.
						return;
				}
				GameObject SelectedFish = FindObjectOfType<Store> ().GameFish [fish_id].Model;
		
				CoughtFish = (GameObject)Instantiate (SelectedFish, StartPosition, Quaternion.identity);
				// Disables the Fish script on the spawned copy, so the copy is only moved by
				// PlayAnimations, which pulls it toward LeftHandPoint.
				CoughtFish.GetComponent<Fish> ().enabled = false;
				CoughtFish.transform.localScale = new Vector3 (fish_scale, fish_scale, fish_scale);
				CoughtFish.transform.localEulerAngles = new Vector3 (90, 0, 0);
				Debug.Log ("get fish");
	}


	private void PlayAnimations()
	{
		Anims.Play(CurrentAnimNamePlay);
		Rod_client.bowing = CurrentRodBowing;
		// While walking, the spine bones keep the animation's pose instead of the sent angles.
		if(CurrentAnimNamePlay!="Walking")
		{
			RotSpline.localEulerAngles =new Vector3(x_spline_human_rot,RotSpline.localEulerAngles.y , y_spline_human_rot);
			RotSplineDown.localEulerAngles = new Vector3(x_spline_human_rot,RotSplineDown.localEulerAngles.y,y_spline_human_rot);
		}

		// isRolling is read by Kolowrotek to play the reel animation for this client.
		if(CurrentAnimNamePlay =="roll" || CurrentAnimNamePlay =="roll_free")
		{
			isRolling = true;
		}else
		{
			isRolling = false;
		}
	
		// Without a boat the angler eases toward CurrentPosition but snaps to it when more than 10
		// units away. With a boat, ShowBoat sets the position instead.
		if(BoatObject==null)
		{
			if(Vector3.Distance(transform.position, CurrentPosition)>10)
			{
				transform.position = CurrentPosition;
			}
			else
			{
				transform.position = Vector3.Lerp (transform.position, CurrentPosition,Time.deltaTime*5);
			}
		}
		
			transform.localEulerAngles =new Vector3(transform.localEulerAngles.x,Rotation,transform.localEulerAngles.z);
		
		if(CoughtFish!=null)
		{
				CoughtFish.transform.position = Vector3.Lerp(CoughtFish.transform.position,LeftHandPoint.position,Time.deltaTime*5);
		}
		
		// The fish is kept only while "getfish" plays; any other animation removes it.
		if(CurrentAnimNamePlay!="getfish" && CoughtFish!=null)
		{
			Destroy(CoughtFish);        
		}
		
		if(BoatObject!=null)
		{
			// The boat is destroyed when the angler walks or drifts more than 10 units from it.
			// The next ShowBoat call then creates a new one.
			if(CurrentAnimNamePlay =="Walking" || Vector3.Distance(transform.position, BoatObject.transform.position)>10)
			{
				Destroy(BoatObject);
			}
		}

	}
	void Update () {
		PlayAnimations();
	}
}
