/*
 * Initializes the Mobile Ads SDK when the component starts, then requests one standard-size banner
 * anchored to the bottom of the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		string appId = "YOUR_ADMOB_APP_ID";
		MobileAds.Initialize (appId);
		RequestBanner ();
	}
	void RequestBanner ()
	{
		string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
		BannerView bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}
}
