// Stand-in for the Google Analytics plug-in: each call prints one line naming what was logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("Analytics screen: " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("Analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
