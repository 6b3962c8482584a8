// Stand-in for Google's ads plug-in: the API types that the interfaces in src/GoogleMobileAds name,
// and DummyClient, the ad service's stand-in. No network: it prints each call, LoadAd raises
// OnAdLoaded, and ShowInterstitial raises OnAdOpening and OnAdClosed.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api {

    public class AdRequest {
    }

    public class AdSize {
    }

    public class CustomNativeEventArgs : EventArgs {
    }
}

namespace GoogleMobileAds.Common {

    public class DummyClient : IInterstitialClient {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void CreateInterstitialAd(string adUnitId) {
            Console.WriteLine("Ads: CreateInterstitialAd " + adUnitId);
        }

        public void LoadAd(AdRequest request) {
            Console.WriteLine("Ads: LoadAd");
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() {
            return loaded;
        }

        // The ad is spent once shown.
        public void ShowInterstitial() {
            Console.WriteLine("Ads: ShowInterstitial");
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void DestroyInterstitial() {
            Console.WriteLine("Ads: DestroyInterstitial");
        }
    }
}
