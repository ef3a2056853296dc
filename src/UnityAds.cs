/*
 * Wraps Unity Ads for AdsManager. Initialize records GDPR consent and starts the SDK, readiness
 * and display use the default placement, and results are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public string interstitialId;

    public void Initialize()
    {
        MetaData unityAdsMetaData = new MetaData("gdpr");
        // bool.ToString yields "True" or "False", and that string is the consent value sent.
        unityAdsMetaData.Set("consent", AdsManager.instance.userConsent.ToString());
        Advertisement.SetMetaData(unityAdsMetaData);

        // interstitialId, which LoadAdIds may fill from the downloaded list, is passed as the
        // initialization id.
        Advertisement.Initialize(interstitialId);
    }

    public void ShowBanner()
    {

    }

    public void RemoveBanner()
    {

    }

    public bool IsInterstitialReady()
    {
        return Advertisement.IsReady();
    }

    public void ShowInterstitial()
    {
        ShowOptions options = new ShowOptions();
        // The callback only logs each result and changes no game state.
        options.resultCallback = AdCallbackHandler;

        // Nothing is shown, and nothing is reported, when no ad is ready.
        if (Advertisement.IsReady())
        {
            Advertisement.Show(options);
        }
    }

    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
}
