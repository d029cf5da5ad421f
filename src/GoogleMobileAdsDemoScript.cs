using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The "Ads Display" object: requests an interstitial when a stage starts and shows it when a round ends.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static string OutputMessage;
	private const string AdUnitId = "unused";
	private InterstitialAd interstitial;

	public void BrasanixInterstitial()
	{
		interstitial = new InterstitialAd(AdUnitId);
		interstitial.SetInAppPurchaseHandler(new GoogleMobileAdsDemoHandler());
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void BrasanixShowInterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
}
