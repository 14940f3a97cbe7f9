/*
 * Waits FadeOutTime seconds, then fades its Text to transparent over FadeOutSpeed seconds. It
 * destroys itself when a countdown of the same length ends, so with the defaults it disappears
 * about 6 seconds after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ChatNotyficationItemFadeOut : MonoBehaviour
{
    public float FadeOutTime = 3.0f;
    public float FadeOutSpeed = 3.0f;

    private bool isFadeOut = false;
    private float destroyObjectTime = 0.0f;

    void Start()
    {
        destroyObjectTime = FadeOutSpeed;
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(FadeOutTime);
        isFadeOut = true;

        transform.GetComponent<Text>().CrossFadeAlpha(0.0f, FadeOutSpeed, false);

    }

    void Update()
    {

        if (isFadeOut)
        {
            // Counts down in step with the alpha fade, so the object is removed just as it becomes
            // invisible.
            destroyObjectTime = Mathf.MoveTowards(destroyObjectTime, 0.0f, Time.deltaTime);

            if (destroyObjectTime == 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
