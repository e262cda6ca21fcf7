// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an interstitial loads a blank
// placeholder ad and prints when it is shown or destroyed. No ad service is reached.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loaded;

        public InterstitialAd(string adUnitId) { _adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            PlayerLoop.Print("ad: blank placeholder loaded for " + _adUnitId);
        }

        public bool IsLoaded() => _loaded;
        public void Show() { PlayerLoop.Print("ad: shown"); }

        public void Destroy()
        {
            _loaded = false;
            PlayerLoop.Print("ad: destroyed");
        }
    }
}
