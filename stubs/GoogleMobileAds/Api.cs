// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service that cannot be had
// here: it prints what it would show. An interstitial shows only when loaded, and closing it
// raises AdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

		public void LoadAd(AdRequest request) { }
		public void Show() { Debug.Log("AdMob banner shown at " + position); }
		public void Hide() { Debug.Log("AdMob banner hidden"); }
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public event EventHandler<EventArgs> AdClosed;

		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		/// <summary>Shows the loaded ad, which the user then closes.</summary>
		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log("AdMob interstitial shown");
			if (AdClosed != null)
				AdClosed(this, EventArgs.Empty);
		}
	}
}
