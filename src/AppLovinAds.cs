/*
 * Holds an interstitial id and offers the same five calls as the other ad wrappers; its readiness
 * check reports true unconditionally.
 */
using UnityEngine;

public class AppLovinAds : MonoBehaviour
{
    public string interstitialId;

    public void Initialize()
    {
    }

    public void ShowBanner()
    {
    }

    public void RemoveBanner()
    {
    }

    public bool IsInterstitialReady()
    {
        return true;
    }

    public void ShowInterstitial()
    {
    }
}
