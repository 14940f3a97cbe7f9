/*
 * Reports the screen name once on Start, and lets UI code log events through GoogleAnalyticsV3
 * with "Category_" and "Action_" prefixes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Analitics : MonoBehaviour {

    public GoogleAnalyticsV3 googleAnalytics;
    public string SceneName = "Start Scene";
    
    // Use this for initialization
	void Start () {
        googleAnalytics.LogScreen(SceneName); 
	}

    public void LogSelectOption(string event_label, string category, string action)
    {
        // The event value is whole seconds since the level loaded, so 12.7 s becomes 12.
        googleAnalytics.LogEvent("Category_" +category, "Action_" + action, event_label, (int)Time.timeSinceLevelLoad);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
