// Stand-in for the Google Play billing plug-in: a purchase is never paid, so nothing is granted.
using UnityEngine;

public class GoogleIABAndroid
{
	private static GoogleIABAndroid instance;

	public static GoogleIABAndroid Instance()
	{
		if (instance == null)
			instance = new GoogleIABAndroid();
		return instance;
	}

	public void Purchase(string sku, string type)
	{
		Debug.Log("Billing: purchase of " + sku + " (" + type + ") was not paid");
	}
}
