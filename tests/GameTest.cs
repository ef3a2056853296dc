using System;
using System.IO;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program anew: no saved values, the studio web service stand-in behind
/// the scripts' addresses, and the scenes "home" and "game" registered as the example registers them.</summary>
public abstract class GameTest
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");
    protected HomeScene home;
    protected GameScene game;
    protected GameObject adsManager;

    protected GameTest()
    {
        PlayerPrefs.FilePath = prefsFile;
        PlayerPrefs.DeleteAll();
        WWW.proxy = StudioWebService.Start().Address;
        GamePlayC.MissionComplete = GamePlayC.MissionFailed = false;
        GamePlayController.ShowNextStop = false;
        passangerController.MoveToward = false;
        Advertisement.gameId = null;
        Advertisement.shows = 0;
        Chartboost.cached.Clear();
        Chartboost.shows = 0;
        InterstitialAd.shows = 0;
        BannerView.shown = null;
    }

    /// <summary>A new start of the program that loads the scene; the game scene may be another build.</summary>
    protected void Load(string scene, Action buildGame = null)
    {
        Host.Reset();
        adsManager = HomeScene.AdsManagerPrefab();
        Host.RegisterScene("home", () => home = HomeScene.Build(adsManager));
        Host.RegisterScene("game", buildGame ?? (() => game = GameScene.Build()));
        Host.Load(scene);
    }

    protected void Start(string scene)
    {
        Load(scene);
        Host.Step(0.5f);
    }
}
