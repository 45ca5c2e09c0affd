/*
 * Keeps one Ads object alive across scene loads. It shows a Google Mobile Ads banner and
 * interstitial, and falls back to Unity Ads video. Awake enforces the single instance and
 * initializes Unity Ads, then Start creates both ads. A later duplicate makes the kept instance
 * reload them. The banner shows only after its load event, and a new interstitial is requested
 * after one closes or when a show attempt finds none loaded.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
	private static Ads _instance = null;
	BannerView bannerView;
	
	InterstitialAd interstitial;
	/// <summary>
	/// Starts at 1, so the first banner created by Start sits at the top.
	/// </summary>
	private int positionBanner = 1;
	public string adUnitIdBanner = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
	public string adUnitIdInterstitial = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

	void Awake()
	{
		if(_instance != null)
		{
			// When a second Ads object wakes, the kept instance requests fresh ads before the
			// newcomer is destroyed below. This relies on the kept instance's Start having already
			// created the interstitial.
			_instance.ReloadAds ();
		}
		
		if (_instance != null && _instance != this) 
		{
			Destroy (gameObject);
		} 
		else 
		{
			_instance = this;
			DontDestroyOnLoad (gameObject);
			Advertisement.Initialize(Advertisement.gameId);
		}
		
	}

	public static Ads GetInstance()
	{
		return _instance;
	}

	// Use this for initialization	
	void Start () {		
		RequestBanner(positionBanner);
		RequestInterstitial ();
	}
	
	void ReloadAds()
	{
		RequestBanner(positionBanner);
		// Reuses the existing interstitial object, so its close handler stays attached.
		interstitial.LoadAd (createAdRequest ());
	}

	public void ChangeBannerPosition(int pos)
	{
		RequestBanner(pos);
	}

	/// <summary>
	/// Prefers a loaded interstitial, falls back to the Unity Ads "video" placement, and shows
	/// nothing when neither is ready. It then requests a new interstitial if none is loaded.
	/// </summary>
	public void ShowInterstitialFirst(){
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else if (Advertisement.IsReady()) {
			Advertisement.Show ( "video" );
		}

		if(!interstitial.IsLoaded()){
			interstitial.LoadAd (createAdRequest ());
		}
	}

	public void ShowVideoFirst(){
		if (Advertisement.IsReady()) {
			Advertisement.Show ( "video" );
		} else if (interstitial.IsLoaded()) {
			interstitial.Show();
		}

		if(!interstitial.IsLoaded()){
			interstitial.LoadAd (createAdRequest ());
		}
	}
	/// <summary>
	/// Unhooking the handlers stops a later load event from showing the banner again. The view
	/// stays until RequestBanner destroys it.
	/// </summary>
	public void HideBanner(){
		if (bannerView != null)
		{
			bannerView.Hide();	
			
			bannerView.OnAdLoaded -= this.HandleAdLoaded;
			bannerView.OnAdFailedToLoad -= this.HandleAdFailedToLoad;
		}
	}

	/// <summary>
	/// Position 0 places the banner at the bottom and any other value places it at the top. The
	/// value is stored so ReloadAds keeps it. The old view is unhooked and destroyed before it is
	/// replaced.
	/// </summary>
	private void RequestBanner(int position)
	{
		positionBanner = position;
		if (bannerView != null)
		{
			bannerView.Destroy();	
			
			bannerView.OnAdLoaded -= this.HandleAdLoaded;
			bannerView.OnAdFailedToLoad -= this.HandleAdFailedToLoad;
		}
		if (positionBanner == 0) {
			bannerView = new BannerView (adUnitIdBanner, AdSize.SmartBanner, AdPosition.Bottom);
		} else {
			bannerView = new BannerView (adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);
		}
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;

		bannerView.LoadAd(createAdRequest());
	}
	
	private void RequestInterstitial()
	{
		if (interstitial != null)
		{
			interstitial.OnAdClosed -= this.HandleInterstitialClosed;

		}
		interstitial = new InterstitialAd(adUnitIdInterstitial);

		interstitial.OnAdClosed += this.HandleInterstitialClosed;

		interstitial.LoadAd (createAdRequest ());
	}
	
	// Returns a plain ad request.
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build ();
	}

	/// <summary>
	/// Only the newest banner view is subscribed, so this always shows the current one.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		bannerView.Show();
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		bannerView.Hide();
	}


	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		interstitial.LoadAd (createAdRequest ());
		
	}	
}
