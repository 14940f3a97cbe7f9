/*
 * Bends the rod by setting each bone's local z angle to bowing times bowing_factor, with bowing
 * clamped to -150..0. HideShow switches all child renderers on or off.
 */
using UnityEngine;

public class Rod : MonoBehaviour {

    public enum RodType
    {
        float_type = 1,
        spinn_type = 2
    }

    public Transform[] Bones;
    public Transform PrzelotkaFirst;
    public RodType Rod_type = RodType.spinn_type;
    public float bowing = 0.0f;
    public float bowing_factor;
    public Vector3 bowing_vector;
    public bool isVisable = true;

    // Use this for initialization
	void Start () {
        
	}
	
	public void HideShow(bool val) {
        Renderer[] allChildren = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer child in allChildren)
        {
            child.enabled = val;
            this.isVisable = val;
        }
    }

	void Update () {
        bowing = Mathf.Clamp(bowing, -150f, 0f);
        float y = 0;
        float z = bowing * bowing_factor;
        // z was taken before this reset, so the old bend still applies in this frame; from the
        // next frame on, bowing is 0 whenever Human reports no throw.
        if(bowing != 0.0f && FindObjectOfType<Human>().isTrowed == false)
        {
            bowing = 0.0f;
        }
        for (int i = 0; i < Bones.Length; i++)
        {
            Bones[i].localEulerAngles = new Vector3(Bones[i].localEulerAngles.x, y, z);
        }
    }
}
