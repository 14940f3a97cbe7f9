/*
 * Toggles the Human's camera mode, then shows Images[1] for first_person or Images[0] for normal;
 * any other mode keeps the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraButton : MonoBehaviour {

	public Sprite[] Images;
	public Image ImageMain;

	public void ChangeCameraMode()
	{
		FindObjectOfType<Human>().ChangeCameraMode();

		if(FindObjectOfType<Human>().CameraMode == Human.Camera_mode.first_person)
		{
			ImageMain.sprite = Images[1];
		}
		
		if(FindObjectOfType<Human>().CameraMode == Human.Camera_mode.normal)
		{
			ImageMain.sprite = Images[0];
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
