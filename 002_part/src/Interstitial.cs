/*
 * Persists across scene loads, requests one interstitial ad in Awake and shows it as soon as the
 * load callback reports it ready. After it has been shown, the next scene load destroys this
 * object. OnDestroy then unsubscribes from sceneLoaded and releases the ad.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class Interstitial : MonoBehaviour 
{
	private InterstitialAd interstitial;
	private bool isOneShow = false;

	private void Awake () 
	{
		SceneManager.sceneLoaded += SceneLoaded;
		DontDestroyOnLoad (gameObject);	
		RequestInterstitial ();
	}

	private void SceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// isOneShow is only set once the ad is shown, so until then the object survives every
		// scene change.
		if (interstitial != null && isOneShow) 
			Destroy (gameObject);
	}

	private void RequestInterstitial()
	{
		// Initialize an InterstitialAd.

		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		this.interstitial = new InterstitialAd(adUnitId);

		AdRequest request = new AdRequest.Builder().Build();

		this.interstitial.LoadAd(request);

		// Called when an ad request has successfully loaded.
		this.interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
	}

	void Interstitial_OnAdLoaded (object sender, System.EventArgs e)
	{
		if (interstitial.IsLoaded ()) 
		{
			isOneShow = true;
			interstitial.Show();
		}
	}	

	private void OnDestroy () 
	{
		SceneManager.sceneLoaded -= SceneLoaded;
		if (interstitial != null) 
		{
			interstitial.Destroy ();
		}
	}
}
