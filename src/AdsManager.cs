/*
 * Chooses which ad network shows banners and interstitials. On Awake the single AdsManager
 * instance reads stored consent, finds the UnityAds, AdMobAds and ChartboostAds components on its
 * own object, and waits for network access. It then downloads a JSON list, uses the first three
 * description fields as ad ids, initializes the three wrappers, marks itself ready and shows the
 * AdMob banner. Game scripts call ShowInterstitial through the static instance, and the number
 * they pass picks the network priority.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One entry of the downloaded list, filled by JsonUtility; only description is read, as an ad id.
/// </summary>
[System.Serializable]
public class JsonData
{
    public string id;
    public string name;
    public string description;
    public string app_img;
    public string service_id;
    public string parnet_id;
}

[System.Serializable]
public class AdsNetworks
{
    AdMobAds admobAds;
    ChartboostAds chartboostAds;
    AppLovinAds appLovinAds;
}

[System.Serializable]
public class AdsClass
{
    public AdsNetworks[] ads;
}

public class AdsManager : MonoBehaviour
{
    UnityAds unityAds;
    AdMobAds admobAds;
    ChartboostAds chartboostAds;

    [HideInInspector]
    public bool userConsent;

    bool isInitialized = false;

    public static AdsManager instance;

    /// <summary>
    /// Sized in the inspector. Its length sets how many list entries LoadAdIds parses, and it needs
    /// at least three slots for the id assignments below.
    /// </summary>
    public JsonData[] data;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // GetInt returns 0 when the key was never saved, so a fresh install counts as consent.
        int consent = PlayerPrefs.GetInt("UserConsent");

        if (consent == 0)
        {
            userConsent = true;
        }
        else
        {
            userConsent = false;
        }

        unityAds = GetComponent<UnityAds>();
        admobAds = GetComponent<AdMobAds>();
        chartboostAds = GetComponent<ChartboostAds>();

        StartCoroutine(CheckInternet());
    }

    IEnumerator CheckInternet()
    {
        var wait = new WaitForSeconds(1);

        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return wait;
        }

        StartCoroutine(LoadAdIds());
    }

    IEnumerator LoadAdIds()
    {
        string URL = "http://ads-config.example/sandbox/mobileapps/apps/getCategory/?id=1135";
        WWW www = new WWW(URL);
        yield return www;

        if ((www.error == null) && (www.text != "[]"))
        {
            // Example: "[{a},{b}]" loses its brackets to become "{a},{b}" and splits on '}' into
            // "{a", ",{b" and "". The next steps repair these to "{a}", "{b}" and "". Entries must
            // hold no nested objects or '}' characters, because every '}' ends an entry.
            string json_data = www.text.Substring(1, www.text.Length - 2);
            string[] de_serialized_data = json_data.Split('}');
            de_serialized_data[0] = de_serialized_data[0] + "}";
            // Middle pieces lose their leading comma and get their brace back. The final piece,
            // which follows the last '}', is left untouched.
            for (int i = 1; i < de_serialized_data.Length - 1; i++)
            {
                de_serialized_data[i] = de_serialized_data[i].Substring(1);
                de_serialized_data[i] = de_serialized_data[i] + "}";
            }
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = JsonUtility.FromJson<JsonData>(de_serialized_data[i]);
            }

            admobAds.bannerId = data[0].description;
            unityAds.interstitialId = data[1].description;
            admobAds.interstitialId = data[2].description;
        }

        // Runs whether or not the download succeeded, so on an error or an empty "[]" list the
        // wrappers start with the ids they already hold.
        unityAds.Initialize();
        admobAds.Initialize();
        chartboostAds.Initialize();
        isInitialized = true;

        ShowBanner();
    }

    public void ShowBanner()
    {
        admobAds.ShowBanner();
    }

    public void RemoveBanner()
    {
        admobAds.RemoveBanner();
    }

    /// <summary>
    /// i picks the priority. 0 tries AdMob, Unity, then Chartboost; 1 tries Chartboost, AdMob, then
    /// Unity; 2 tries Unity, AdMob, then Chartboost. Only the first ready network shows. Other
    /// values, or calls made before LoadAdIds finishes, show nothing.
    /// </summary>
    public void ShowInterstitial(int i)
    {
        if (isInitialized == false)
        {
            return;
        }

        if (i == 0)
        {
            if (admobAds.IsInterstitialReady())
            {
                admobAds.ShowInterstitial();
            }
            else if (unityAds.IsInterstitialReady())
            {
                unityAds.ShowInterstitial();
            }
            else if (chartboostAds.IsInterstitialReady())
            {
                chartboostAds.ShowInterstitial();
            }
        }
        else if (i == 1)
        {
            if (chartboostAds.IsInterstitialReady())
            {
                chartboostAds.ShowInterstitial();
            }
            else if (admobAds.IsInterstitialReady())
            {
                admobAds.ShowInterstitial();
            }
            else if (unityAds.IsInterstitialReady())
            {
                unityAds.ShowInterstitial();
            }
        }
        else if (i == 2)
        {
            if (unityAds.IsInterstitialReady())
            {
                unityAds.ShowInterstitial();
            }
            else if (admobAds.IsInterstitialReady())
            {
                admobAds.ShowInterstitial();
            }
            else if (chartboostAds.IsInterstitialReady())
            {
                chartboostAds.ShowInterstitial();
            }
        }
    }
}
