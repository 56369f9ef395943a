// Stand-in for the ad network's SDK (GoogleMobileAds.Api). There is no ad network here: loading makes the
// interstitial ready, and Show reports it shown, then closed, which raises OnAdClosed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        // How many interstitials were shown in this run.
        public static int Shown;
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Shown++;
            UnityEngine.Debug.Log("Ad: interstitial " + adUnitId + " shown, then closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
