// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), offline: a load succeeds at once
// unless a test's own call sets AdRequest.failLoads, a shown interstitial closes at once, and each
// show or hide prints one line where the ad would be on screen.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest
	{
		/// <summary>
		/// Makes every load fail; only a test's own call sets it.
		/// </summary>
		public static bool failLoads;

		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class BannerView
	{
		readonly AdPosition position;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) => this.position = position;

		public void LoadAd (AdRequest request)
		{
			if (AdRequest.failLoads)
				OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "No fill" });
			else
				OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show () => Console.WriteLine ("[ad] banner shown at the " + position);
		public void Hide () => Console.WriteLine ("[ad] banner hidden");
		public void Destroy () => Console.WriteLine ("[ad] banner destroyed");
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) => loaded = !AdRequest.failLoads;
		public bool IsLoaded () => loaded;

		public void Show ()
		{
			Console.WriteLine ("[ad] interstitial shown");
			loaded = false;
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
