using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobAds : MonoBehaviour
{
    public string bannerId;
    public string interstitialId;

    BannerView bannerView;
    InterstitialAd interstitial;
    AdRequest request;

    public void Initialize()
    {
        // Consent is applied to the request that every later load reuses. Without it, ads are asked
        // for as non-personalized.
        AdRequest.Builder builder = new AdRequest.Builder();
        if (!AdsManager.instance.userConsent)
        {
            builder.AddExtra("npa", "1");
        }
        request = builder.Build();

        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(request);
    }

    public void ShowBanner()
    {
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(request);
    }

    public void RemoveBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    public bool IsInterstitialReady()
    {
        return interstitial.IsLoaded();
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // With nothing loaded, this call only requests an ad, so one can show on a later call.
            interstitial.LoadAd(request);
        }
    }
}
