/*
 * Logs AdMob banner and interstitial callbacks when debug is on, and hides the object tagged
 * "AdPanel" once an interstitial has loaded or failed to load. Awake passes a static flag to
 * AdmobAdAgent.RetainGameObject and then calls AdmobAd.Instance(). OnEnable and OnDisable attach
 * and detach the same twelve handlers on AdmobAdAgent's static events, and only the two
 * interstitial load handlers do more than print.
 */
using UnityEngine;

public class AdmobAdListener : MonoBehaviour
{
	//print log all key event in this script
	public bool debug = true;

	/// <summary>
	/// Static, so every AdmobAdListener instance shares this one flag; it is passed by reference so
	/// RetainGameObject can read and change it.
	/// </summary>
	private static bool _instanceFound = false;

	void Awake()
	{
		AdmobAdAgent.RetainGameObject( ref _instanceFound, gameObject, null );
		AdmobAd.Instance(); //init
	}
	
	/// <summary>
	/// To ensure callbacks will handle properly.
	/// Register all callbacks.
	/// EventBanner
	/// </summary>
	void OnEnable()
	{
		//EventBanner
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		AdmobAdAgent.OnAdShown += OnAdShown;
		AdmobAdAgent.OnAdHidden += OnAdHidden;
	}
	
	/// <summary>
	/// Unregister All callbacks
	/// EventBanner
	/// </summary>
	void OnDisable()
	{
		// Each += in OnEnable has a matching -= here; because the events are static, a handler
		// left attached would keep this component referenced and still be called after it is
		// disabled.
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;		
		AdmobAdAgent.OnAdShown -= OnAdShown;
		AdmobAdAgent.OnAdHidden -= OnAdHidden;
	}

	void OnReceiveAd()
	{
		if (debug) print( GetType() + " - OnReceiveAd() Fired." );
	}
	
	void OnFailedToReceiveAd( string err )
	{	
		if (debug) print( GetType() + " - OnFailedToReceiveAd() Fired. Error: " + err);
	}
	
	void OnPresentScreen()
	{
		if (debug) print( GetType() + " - OnPresentScreen() Fired." );
	}
	
	void OnDismissScreen()
	{
		if (debug) print( GetType() + " - OnDismissScreen() Fired." );
	}
	
	void OnLeaveApplication()
	{
		if (debug) print( GetType() + " - OnLeaveApplication() Fired." );
	}

	void OnReceiveAdInterstitial()
	{
		if (debug) print( GetType() + " - OnReceiveAdInterstitial() Fired." );
		
		// FindWithTag returns only an active object, so when the panel is already hidden nothing
		// is found and the null check skips the call.
		GameObject wait_for_ads_object = GameObject.FindWithTag("AdPanel");
		if (wait_for_ads_object != null)
		{
			wait_for_ads_object.SetActive(false);
		}
	}
	
	void OnFailedToReceiveAdInterstitial( string err )
	{	
		if (debug) print( GetType() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);

		
		// The panel is hidden on failure as well, so the wait screen goes away whether or not an
		// interstitial will show.
		GameObject wait_for_ads_object = GameObject.FindWithTag("AdPanel");
		if (wait_for_ads_object != null)
		{
			wait_for_ads_object.SetActive(false);
		}
	}
	
	void OnPresentScreenInterstitial()
	{
		if (debug) print( GetType() + " - OnPresentScreenInterstitial() Fired." );
	}
	
	void OnDismissScreenInterstitial()
	{
		if (debug) print( GetType() + " - OnDismissScreenInterstitial() Fired." );
	}
	
	void OnLeaveApplicationInterstitial()
	{
		if (debug) print( GetType() + " - OnLeaveApplicationInterstitial() Fired." );
	}
	
	void OnAdShown()
	{
		if (debug) print( GetType() + " - OnAdShown() Fired." );
	}
	
	void OnAdHidden()
	{
		if (debug) print( GetType() + " - OnAdHidden() Fired." );
	}
}
