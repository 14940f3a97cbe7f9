/*
 * On collision, anything not tagged Water resets the scene's Human throw flags and splines.
 * Hitting Water while the Human is not swimming plays the WaterSplash particles.
 */
using UnityEngine;

public class LurePoint : MonoBehaviour {

	public GameObject WaterSplash;
    void Start()
    {
    }



    void OnCollisionEnter(Collision collisionInfo)
    {
        if(collisionInfo.transform.tag!="Water")
        {
            FindObjectOfType<Human>().isTrowed = false;
			FindObjectOfType<Human>().isTrowingFly=false;
            FindObjectOfType<Human>().ResetHummanSplines();
        }

		if(collisionInfo.transform.tag=="Water" && !FindObjectOfType<Human>().IsSwiming)
        {
			WaterSplash.particleSystem.Play();
        }
    }

	void OnCollisionStay(Collision collisionInfo)
    {
    }


	void OnCollisionExit(Collision collisionInfo)
    {

    }

    void Update()
    {

    }
}
