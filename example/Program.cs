// The start: does the engine's part (the engine is not rebuilt) and plays the main path once. It starts
// the studio web service stand-in, registers the scenes "home" and "game", and clicks as a player would
// by calling the handlers the buttons call. PlayerPrefs are kept in PlayerPrefs.json beside the program,
// so a second run starts with the coins and lock that the first saved.
using System;
using UnityEngine;

GameObject adsManager = HomeScene.AdsManagerPrefab();
HomeScene home = null;
GameScene game = null;
Host.RegisterScene("home", () => home = HomeScene.Build(adsManager));
Host.RegisterScene("game", () => game = GameScene.Build());
WWW.proxy = StudioWebService.Start().Address;

void Say(string step) => Console.WriteLine(step + " -> coins " + PlayerPrefs.GetInt("PlayerCoin") + ", lock " + PlayerPrefs.GetInt("lock") + ", scene " + Host.SceneName);

Console.WriteLine("PlayerPrefs: " + PlayerPrefs.FilePath + (PlayerPrefs.HasKey("PlayerCoin") ? " (saved progress found)" : " (first run)"));
Host.Load("home");
Host.Step(0.5f);
Say("Main menu");
AdMobAds admob = AdsManager.instance.GetComponent<AdMobAds>();
Console.WriteLine("Ad IDs from the web service: AdMob banner " + admob.bannerId + ", AdMob interstitial " + admob.interstitialId
    + ", Unity Ads game " + AdsManager.instance.GetComponent<UnityAds>().interstitialId);
if (home.PrivacyPopup.activeSelf)
{
    home.Menu.SetUserConsent(0);
    Console.WriteLine("Privacy popup: consent given");
}

home.Menu.OnClickPlay();
Host.Step(0.5f);
home.Modes.OnClickPlayRacing();
Host.Step(0.5f);
Say("Racing mode, vehicle selection shows: " + home.VehiclePanel.activeSelf);

int coins = PlayerPrefs.GetInt("PlayerCoin");
int shown = PlayerPrefs.GetInt("SV");
while (shown < 7 && (PlayerPrefs.GetInt("V" + shown + "L") == 1 || HomeScene.Prices[shown] <= coins))
{
    home.Vehicles.OnClickRight();
    shown++;
}
home.Vehicles.OnClickUnLock();
Say("Buy vehicle " + shown + " for " + HomeScene.Prices[shown] + ": not enough coins shown: " + home.Vehicles.INSUFFIECIENT.activeSelf);
home.Vehicles.OnClickInClose();
while (PlayerPrefs.GetInt("V" + shown + "L") == 0)
{
    home.Vehicles.OnClickLeft();
    shown--;
}
home.Vehicles.OnClickPlay();
Host.Step(0.5f);
Say("Play with owned vehicle " + shown + ", level selection shows: " + home.LevelPanel.activeSelf);

int level = PlayerPrefs.GetInt("lock") - 1;
home.Levels.OnClickLevel(level);
Host.Step(0.1f);
Say("Level " + level + " started, camera follows " + game.Camera.playerCar.name);

GameObject parking = game.Missions[level].transform.GetChild(0).gameObject;
game.Cars[shown].SendMessage("OnTriggerEnter", parking.GetComponent<Collider>());
Host.Step(1.2f);
Say("Parked: " + game.Play.earningText.text + ", mission complete shows: " + game.Play.LevelComplete.activeSelf);

game.Play.OnClickMainMenu();
Host.Step(0.5f);
Say("Main Menu");
