/*
 * Bends a rod each frame by setting every bone's local z angle to bowing times bowing_factor, with
 * bowing clamped to -150..0 and y set to 0; HideShow toggles all child renderers.
 */
using UnityEngine;

public class ClientRod : MonoBehaviour {
    public float bowing;
    public float bowing_factor;
    public Vector3 bowing_vector;
    public Transform[] Bones;
    public Transform PrzelotkaFirst;
	// Use this for initialization
	void Start () {
		
	}

    public void HideShow(bool val){
        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var rend in rends)
        {
            rend.enabled = val;
        }
    }
	
	// Update is called once per frame
	void Update () {
        bowing = Mathf.Clamp(bowing,-150,0);
        float yr = 0;
        float zr = bowing * bowing_factor;
        for (int i = 0; i < Bones.Length; i++)
        {
            Bones[i].localEulerAngles = new Vector3(Bones[i].localEulerAngles.x, yr,zr);
        }
    }
}
