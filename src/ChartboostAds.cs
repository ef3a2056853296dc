/*
 * Wraps Chartboost interstitials at the default location. Initialize reads AdsManager.instance for
 * the consent flag, so that instance must already exist, and starts caching an interstitial.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostAds : MonoBehaviour
{
    public void Initialize()
    {
        Chartboost.restrictDataCollection(AdsManager.instance.userConsent);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void ShowBanner()
    {

    }

    public void RemoveBanner()
    {

    }

    public bool IsInterstitialReady()
    {
        return Chartboost.hasInterstitial(CBLocation.Default);
    }

    public void ShowInterstitial()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            // With nothing cached, this call only requests a cache, so a later call can show the
            // ad.
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
    }
}
