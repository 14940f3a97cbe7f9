// Stand-in for the AdMob plug-in (AdmobAd, AdmobAdAgent): there is no ad network, so every interstitial
// request fails at once with that reason.
using System;
using UnityEngine;

public class AdmobAd
{
	private static AdmobAd instance;

	public static AdmobAd Instance()
	{
		if (instance == null)
			instance = new AdmobAd();
		return instance;
	}

	public void LoadInterstitialAd()
	{
		AdmobAdAgent.RaiseFailedToReceiveAdInterstitial("no ad network");
	}
}

public static class AdmobAdAgent
{
	// With no ad network only OnFailedToReceiveAdInterstitial is ever raised.
#pragma warning disable CS0067
	public static event Action OnReceiveAd;
	public static event Action<string> OnFailedToReceiveAd;
	public static event Action OnPresentScreen;
	public static event Action OnDismissScreen;
	public static event Action OnLeaveApplication;
	public static event Action OnReceiveAdInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;
	public static event Action OnPresentScreenInterstitial;
	public static event Action OnDismissScreenInterstitial;
	public static event Action OnLeaveApplicationInterstitial;
	public static event Action OnAdShown;
	public static event Action OnAdHidden;
#pragma warning restore CS0067

	// Keeps the first listener's object across scenes and destroys later copies.
	public static void RetainGameObject(ref bool found, GameObject listener, GameObject[] keepAlong)
	{
		if (found)
		{
			UnityEngine.Object.Destroy(listener);
			return;
		}
		found = true;
		UnityEngine.Object.DontDestroyOnLoad(listener);
		if (keepAlong != null)
			foreach (GameObject other in keepAlong)
				UnityEngine.Object.DontDestroyOnLoad(other);
	}

	internal static void RaiseFailedToReceiveAdInterstitial(string reason)
	{
		if (OnFailedToReceiveAdInterstitial != null)
			OnFailedToReceiveAdInterstitial(reason);
	}
}
