using UnityEngine;

/// <summary>
/// isCollide is true while touching any collider not tagged Water. Leaving one such collider clears
/// it, even if another still touches.
/// </summary>
public class TrowPointer : MonoBehaviour {
    public bool isCollide = false;
	// Use this for initialization
	void Start () {
	
	}
    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.transform.tag != "Water")
        {
            isCollide = true;
        }
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.transform.tag != "Water")
            isCollide = false;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
