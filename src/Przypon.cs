/*
 * Shows, hides and places the rig holding the float model. Each frame Update reads state from
 * Boat, Human and MainGameScript: a moving boat, swimming, getting a fish or catching a fish hides
 * it, and otherwise it is shown. While it is visible it follows the object named LinePointEnd, and
 * after a throw FloatPoint dips when IsBranie is set and eases back when it is not.
 */
using UnityEngine;

public class Przypon : MonoBehaviour {


    public GameObject BaltPlane;
    public GameObject FloatPoint;
    public bool IsVisable = false;
    private GameObject FloatModel;
    private float float_pos_y = 0.0f;

    // Use this for initialization
    void Start () {
	
	}

    public void SetVisableObject(GameObject obj, bool value)
    {
        // This disables renderers rather than the object, so Update keeps running while it is
        // hidden; FloatPoint is also snapped back to this object's height.
        Renderer[] allChildren =  obj.GetComponentsInChildren<Renderer>();
        foreach(Renderer child in allChildren)
        {
            child.enabled = value;
        }
        IsVisable = value;
        FloatPoint.transform.position = new Vector3(FloatPoint.transform.position.x, this.transform.position.y, FloatPoint.transform.position.z);
    }

    public void LoadFloatModel(GameObject obj)
    {
        if(FloatModel != null)
        {
            // Destroying the old instance first keeps one model under FloatPoint.
            Destroy(FloatModel);
        }

        FloatModel = (GameObject)Instantiate(obj, FloatPoint.transform.position, FloatPoint.transform.rotation);
        FloatModel.transform.SetParent(FloatPoint.transform);
    }
	
	// Update is called once per frame
	void Update () {
        if (FindObjectOfType<Boat>() != null)
        {
            if (FindObjectOfType<Boat>().speed > 0)
            {
                SetVisableObject(this.gameObject, false);
                // The early return means a moving boat overrides every later rule in this frame.
                return;
            }
        }

        if(FindObjectOfType<Human>().isGetFish == true || FindObjectOfType<Human>().IsSwiming == true)
        {
            if(IsVisable == true)
            {
                SetVisableObject(this.gameObject, false);
            }
        }

        if(FindObjectOfType<Human>().isGetFish == false && IsVisable == false && FindObjectOfType<Human>().isCathFish == false && FindObjectOfType<Human>().IsSwiming == false)
        {
            SetVisableObject(this.gameObject, true);
        }

        if (FindObjectOfType<Human>().isCathFish == true)
        {
            if (IsVisable == true)
            {
                SetVisableObject(this.gameObject, false);
            }
        }

        if(IsVisable == true)
        {
            GameObject goEnd = GameObject.Find("LinePointEnd");
            gameObject.transform.position = goEnd.transform.position;
            if (FindObjectOfType<Human>().isTrowed)
            {
                if (FindObjectOfType<MainGameScript>().IsBranie)
                {
                    // A Lerp factor of Time.deltaTime * 10 moves about a sixth of the way toward
                    // -0.6 per frame at 60 fps, so the dip is fast; the return to 0 uses 3, about
                    // a twentieth per frame.
                    float_pos_y = Mathf.Lerp(float_pos_y, -0.6f, Time.deltaTime * 10);
                }
                else
                {
                    float_pos_y = Mathf.Lerp(float_pos_y, 0.0f, Time.deltaTime * 3);
                }
                FloatPoint.transform.position = new Vector3(FloatPoint.transform.position.x, this.transform.position.y + float_pos_y, FloatPoint.transform.position.z);
            }
        }
    }
}
