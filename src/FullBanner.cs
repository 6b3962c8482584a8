using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Full-screen interstitial ad. One is requested on the first call and again after each is
/// closed; a call with no ad loaded shows nothing.
/// </summary>
public class FullBanner {

    private const string AD_UNIT_ID = "INTERSTITIAL_AD_UNIT_ID";

    private static IInterstitialClient interstitial;

    public static void showInterstitial() {
        if (interstitial == null) {
            interstitial = new DummyClient();
            interstitial.CreateInterstitialAd(AD_UNIT_ID);
            interstitial.OnAdClosed += (sender, args) => interstitial.LoadAd(new AdRequest());
            interstitial.LoadAd(new AdRequest());
        }
        if (interstitial.IsLoaded()) {
            interstitial.ShowInterstitial();
        }
    }
}
