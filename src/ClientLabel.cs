using UnityEngine;
using UnityEngine.UI;

public class ClientLabel : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Needs a camera tagged MainCamera; otherwise Camera.main is null and this throws.
        transform.LookAt(Camera.main.transform.position);
    }
}
