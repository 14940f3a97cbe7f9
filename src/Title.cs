/*
 * Rocks the object's X angle between 89 and 79 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {
        transform.localEulerAngles = new Vector3(89f - Mathf.PingPong(Time.time * 5, 10), 0f, 180);
    }
}
