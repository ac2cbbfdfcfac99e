/*
 * Runs two ad networks side by side. Awake creates a hidden bottom Google Mobile Ads banner and an
 * interstitial, loads both and initialises StartApp. Start then launches two endless coroutines.
 * One waits SHOW_BANNER_TIME_DELAY seconds and then swaps the bottom banner between the networks
 * every 90 seconds; the other calls ShowInterstitial at once and then every SHOW_INTERVAL_TIME_SEQ
 * seconds. Each network reloads after it shows, so its next turn has an ad ready.
 */
using UnityEngine;
using System.Collections;

using GoogleMobileAds.Api;
using StartApp;

namespace Framework.Util
{
	public class AdsManager : MonoBehaviour
	{
		private BannerView bvBottom;
		private InterstitialAd iaFully;
		private string admobBannerId = "YOUR_ADMOB_BANNER_ID";
		private string admobFullyId = "YOUR_ADMOB_INTERSTITIAL_ID";

		private bool swapAds = true;
		private int SHOW_BANNER_TIME_DELAY = 30;
		private int SHOW_INTERVAL_TIME_SEQ = 180;

		void Awake() {
			bvBottom = new BannerView (admobBannerId, AdSize.Banner, AdPosition.Bottom);
			bvBottom.LoadAd (getAdRequest());
			bvBottom.Hide ();

			iaFully = new InterstitialAd (admobFullyId);
			// Reloading when the ad closes keeps ShowAdmobIA ready for its next turn.
			iaFully.AdClosed += OnInterstitialClosed;
			iaFully.LoadAd (getAdRequest ());

			StartAppWrapper.init ();
			StartAppWrapper.loadAd ();
		}

		void Start() {
			StartCoroutine (ieShowBanner(SHOW_BANNER_TIME_DELAY));
			StartCoroutine (ieShowInterstitial(SHOW_INTERVAL_TIME_SEQ));
		}

		public void ShowAdmobIA() {
			// If no ad has loaded, nothing is shown, yet ShowInterstitial still flips swapAds, so
			// that turn passes to the other network.
			if (iaFully.IsLoaded()) {
				iaFully.Show();
			}
		}
		private void OnInterstitialClosed (System.Object obj, System.EventArgs e) {
			iaFully.LoadAd(getAdRequest());
		}

		public void ShowStartappIA() {
			StartAppWrapper.showAd ();
			StartAppWrapper.loadAd();
		}

		public void ShowInterstitial() {
			if (swapAds) {
				ShowAdmobIA ();
			} else {
				ShowStartappIA ();
			}
			swapAds = !swapAds;
		}
		
		private AdRequest getAdRequest() {
			return new AdRequest.Builder().Build();
		}

		IEnumerator ieShowBanner(int timeDelay) {
			yield return new WaitForSeconds(timeDelay);

			bool sw = true;
			while (true) {
				if (sw) {
					// Each network's banner is removed before the other's is shown, so only one
					// occupies the bottom edge.
					StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.BOTTOM);
					bvBottom.Show();
				} else {
					bvBottom.Hide();	
					StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
				}
				sw = !sw;
				yield return new WaitForSeconds(90);
			}
		}

		IEnumerator ieShowInterstitial(int timeInterval) {
			while (true) {
				ShowInterstitial();
				yield return new WaitForSeconds(timeInterval);
			}
		}
	}
}
