// Stand-in for the StartApp SDK (StartApp.StartAppWrapper), an ad service that cannot be had
// here: it prints what it would show; an ad shows only when one is loaded.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { BOTTOM, TOP }

		static bool loaded;

		public static void init() { }
		public static void loadAd() { loaded = true; }

		public static void showAd()
		{
			if (loaded)
				Debug.Log("StartApp interstitial shown");
			loaded = false;
		}

		/// <summary>Shows the loaded ad on the back key; false when there was none to show.</summary>
		public static bool onBackPressed(string gameObjectName)
		{
			bool shown = loaded;
			showAd();
			return shown;
		}

		public static void addBanner(BannerType type, BannerPosition position) { Debug.Log("StartApp banner shown at " + position); }
		public static void removeBanner(BannerPosition position) { Debug.Log("StartApp banner removed from " + position); }
	}
}
