using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Lives on the SDKManeger object and keeps an interstitial ready for game over. When the ad is closed, Obj
/// shows its game-over screen. Once the no-ads product is bought (the NO_ADS pref), no ad is loaded, so
/// game over shows at once.
/// </summary>
public class ADManeger : MonoBehaviour
{
    public InterstitialAd interstitial;
    public PlayerMovement Obj;

    void Start()
    {
        RequestInterstitial();
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd("INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER");
        interstitial.OnAdClosed += HandleOnAdClosed;
        if (PlayerPrefs.GetInt("NO_ADS") == 0)
        {
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }

    void HandleOnAdClosed(object sender, EventArgs args)
    {
        Obj.gameoverShow();
    }
}
