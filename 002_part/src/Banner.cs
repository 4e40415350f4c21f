using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one banner across scenes, shown only on result, purchase, control and battle selection
/// screens.
/// </summary>
public class Banner : MonoBehaviour {

	private BannerView bannerView;


	void Awake ()
	{
		SceneManager.sceneLoaded += SceneLoaded;
		// Survives scene loads so the handler keeps running; the handler is never removed.
		DontDestroyOnLoad (gameObject);	
		RequestBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (bannerView != null)
		{
			if (scene.path != null)
			{
				// Names are checked by substring, so any scene with Control or SelectBattle in its
				// name shows the banner.
				if (scene.name == "GlobalResult" || scene.name == "Purchase" || scene.name.Contains("Control") || scene.name.Contains("SelectBattle"))
				{
					bannerView.Show ();
				}
				else
				{
					bannerView.Hide ();
				}
			}
			else
			{
				bannerView.Hide ();
			}
		}
	}

	private void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		
		// Create a 320x50 banner at the bottom left of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.BottomLeft);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
		// Hidden at first until a matching scene is loaded.
		bannerView.Hide ();
	}

	private void OnDestroy () 
	{
		if (bannerView != null) 
		{
			bannerView.Destroy ();
		}
	}
}
