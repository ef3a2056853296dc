using System.Net;
using System.Net.Sockets;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    static AdMobAds AdMob => AdsManager.instance.GetComponent<AdMobAds>();

    [Fact]
    public void AdsWaitForTheNetworkThenStartWithTheServedIdsAndTheStoredConsent()
    {
        PlayerPrefs.SetInt("UserConsent", 1);
        Load("home");
        // Reachability is cut after the load but before any frame, so all 2 seconds of frames run
        // offline and the asserts expect the prefab's ids and no network started.
        Host.Reachable = false;
        Host.Step(2f);
        Assert.Equal("AdsManager", AdsManager.instance.name);
        Assert.Equal(3, AdsManager.instance.data.Length);
        Assert.Equal("ca-app-pub-0000000000000000/0000000001", AdMob.bannerId);
        Assert.Null(Advertisement.gameId);
        Assert.Null(BannerView.shown);

        Host.Reachable = true;
        Host.Step(1.1f);
        Assert.Equal("ca-app-pub-0000000000000000/1000000001", AdMob.bannerId);
        Assert.Equal("ca-app-pub-0000000000000000/1000000003", AdMob.interstitialId);
        Assert.Equal("4000001", AdsManager.instance.GetComponent<UnityAds>().interstitialId);
        Assert.Equal("4000001", Advertisement.gameId);
        // A stored UserConsent of 1 is expected to come out as Unity's gdpr consent "False",
        // unrestricted Chartboost data collection and an npa extra of "1" on the AdMob banner
        // request.
        Assert.Equal("False", Advertisement.metaData["gdpr"].Get("consent"));
        Assert.False(Chartboost.dataCollectionRestricted);
        Assert.Equal(AdMob.bannerId, BannerView.shown.adUnitId);
        Assert.Equal("1", BannerView.shown.request.Extras["npa"]);

        AdsManager.instance.RemoveBanner();
        Assert.Null(BannerView.shown);
    }

    /// <summary>
    /// The rows fix the fallback order for each first index: 0 tries AdMob, Unity, then Chartboost;
    /// 1 tries Chartboost, AdMob, then Unity; 2 tries Unity, AdMob, then Chartboost.
    /// </summary>
    [Theory]
    [InlineData(0, true, true, true, "admob")]
    [InlineData(0, false, true, true, "unity")]
    [InlineData(0, false, true, false, "chartboost")]
    [InlineData(1, true, true, true, "chartboost")]
    [InlineData(1, true, false, true, "admob")]
    [InlineData(1, false, false, true, "unity")]
    [InlineData(2, true, true, true, "unity")]
    [InlineData(2, true, true, false, "admob")]
    [InlineData(2, false, true, false, "chartboost")]
    public void InterstitialsTryTheChosenNetworkFirstThenTheOthers(int first, bool admob, bool chartboost, bool unity, string shown)
    {
        Start("home");
        if (!admob)
        {
            // An earlier show, with its count zeroed afterwards, is how the test makes AdMob
            // unavailable for the call under test.
            AdMob.ShowInterstitial();
            InterstitialAd.shows = 0;
        }
        if (!chartboost)
        {
            Chartboost.cached.Clear();
        }
        if (!unity)
        {
            Advertisement.gameId = null;
        }

        AdsManager.instance.ShowInterstitial(first);

        Assert.Equal(new[] { shown == "admob", shown == "chartboost", shown == "unity" },
            new[] { InterstitialAd.shows == 1, Chartboost.shows == 1, Advertisement.shows == 1 });
    }

    [Fact]
    public void NothingShowsBeforeSetupEnds()
    {
        Load("home");
        // Setup is held back by the unreachable network, so even a cached Chartboost interstitial
        // must not show yet.
        Host.Reachable = false;
        Host.Step(0.5f);
        Chartboost.cacheInterstitial(CBLocation.Default);

        AdsManager.instance.ShowInterstitial(1);

        Assert.Equal(0, Chartboost.shows);
    }

    [Fact]
    public void AFailedFetchStartsTheNetworksWithTheIdsTheyHold()
    {
        // Port 0 gets a free loopback port, which is closed again at once, so every WWW request
        // through this proxy fails to connect.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        WWW.proxy = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        Load("game", () => Object.Instantiate(adsManager));
        Host.Step(0.5f);

        Assert.Equal("1000000", Advertisement.gameId);
        Assert.Equal("ca-app-pub-0000000000000000/0000000001", BannerView.shown.adUnitId);
        Assert.Null(AdsManager.instance.data[0]);
    }

    [Fact]
    public void OneManagerLastsAcrossScenesAndASecondDestroysItself()
    {
        Start("home");
        AdsManager first = AdsManager.instance;

        // Instantiate runs the copy's Awake and OnEnable at once, so the second manager is live
        // before the reload.
        GameObject second = Object.Instantiate(adsManager);
        Host.Load("home");
        Host.Step(0.1f);

        Assert.False(second);
        Assert.True(first);
        Assert.Same(first, AdsManager.instance);
    }

    [Fact]
    public void ThePromotionTileShowsTheEntryImageAndOpensItsLink()
    {
        Start("home");
        UnityEngine.UI.Image tile = home.Tile.GetComponent<UnityEngine.UI.Image>();
        Assert.True(tile.enabled);
        Assert.Equal(new[] { 96, 64 }, new[] { tile.sprite.texture.width, tile.sprite.texture.height });

        home.Tile.ButtonClick();
        Assert.Equal(new[] { "https://www.apps-studio.example/games/game-one" }, Host.OpenedURLs);
    }

    [Fact]
    public void ThePromotionTileOpensNoLinkThatIsNotAWebAddress()
    {
        Load("home");
        // Set before the first frame, and so before Start runs, so the tile begins on entry 1,
        // whose link is not a web address.
        home.Tile.num = 1;
        Host.Step(0.5f);

        home.Tile.ButtonClick();
        Assert.True(home.Tile.GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.Empty(Host.OpenedURLs);
    }
}
