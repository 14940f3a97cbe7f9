/*
 * Fades out the Image and Text on this object after FadeOutTime seconds, then destroys the object.
 * Start launches the delayed coroutine, which sets isFadeOut. Update then counts destroyObjectTime
 * down from FadeOutSpeed, so destruction comes when the cross-fade of that length ends.
 */
using UnityEngine;
using System.Collections;

public class NotyficationItemFadeOut : MonoBehaviour {

    private bool isFadeOut = false;
    private float destroyObjectTime;
    public float FadeOutTime= 3;
    public float FadeOutSpeed = 3;

	// Use this for initialization
	void Start () {
        destroyObjectTime = FadeOutSpeed;
        StartCoroutine(FadeOut());
    }
	IEnumerator FadeOut() {
        yield return new WaitForSeconds(FadeOutTime);
        isFadeOut = true;
        if (this.transform.GetComponent<UnityEngine.UI.Image>() != null)
        {
            this.transform.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0.0f, FadeOutSpeed, false);
        }

        if(this.transform.GetComponent<UnityEngine.UI.Text>() != null)
        {
            this.transform.GetComponent<UnityEngine.UI.Text>().CrossFadeAlpha(0.0f, FadeOutSpeed, false);
        }
    }

	// Update is called once per frame
    void Update () {
        if(isFadeOut)
        {
            // MoveTowards stops exactly at 0, so the equality test below is reached; with
            // FadeOutSpeed 3 at 60 fps that takes about 180 frames.
            destroyObjectTime = Mathf.MoveTowards(destroyObjectTime, 0, Time.deltaTime);
            if(destroyObjectTime == 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
