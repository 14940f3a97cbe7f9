/*
 * Follows whether this object's own renderer is seen by a camera through Unity's visibility
 * callbacks. Each frame it turns every child renderer on or off to match, leaving its own renderer
 * enabled so the callbacks keep firing.
 */
using UnityEngine;

public class VisableObject : MonoBehaviour
{

    bool isVisable;
    // Use this for initialization
    void Start()
    {
    }

    void OnBecameVisible()
    {
        Debug.Log("is visable");
        isVisable = true;
    }
    void OnBecameInvisible()
    {
        Debug.Log("not visable");
        isVisable = false;
    }
    void HideObject(bool isVisable)
    {
        Renderer[] childRenderes = this.GetComponentsInChildren<Renderer>();
        foreach (Renderer childRenderer in childRenderes)
        {
            if (childRenderer.gameObject != gameObject)
                childRenderer.enabled = isVisable;
        }

    }
    // Update is called once per frame
    void Update()
    {
        HideObject(isVisable);
    }
}
