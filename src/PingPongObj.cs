using UnityEngine;

public class PingPongObj : MonoBehaviour {


    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (renderer.isVisible)
        {
            // While visible, the height bounces between 0 and 1 once per second.
            transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time * 2, 1), transform.position.z);
        }
	}
}
