/*
 * Wraps the Google Mobile Ads API. Each Request method builds a default AdRequest and loads either
 * a top-anchored banner or an interstitial into a public field, replacing the previous reference.
 */
using UnityEngine;
using GoogleMobileAds.Api;



public class adMobScript : MonoBehaviour {
	
	
	public BannerView bannerView;
	public InterstitialAd interstitial;
	
	// Use this for initialization
	void Start () {
		

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
	    bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
	    AdRequest request = new AdRequest.Builder().Build();
	    bannerView.LoadAd(request);
	}
	
	public void RequestInterstitial()
    {
       string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
       // Loading does not display the interstitial; it must be shown separately once loaded.
       interstitial = new InterstitialAd(adUnitId);
       AdRequest request = new AdRequest.Builder().Build();
       interstitial.LoadAd(request);
    }

	
	
}
