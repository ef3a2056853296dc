/*
 * Drives the home scene's menus as a player would: main menu, settings, mode choice, vehicle
 * choice and level grid. Each test starts the scene through the shared base, clicks through
 * HomeScene's controllers, steps time where panels swap after a delay, and checks panels, texts,
 * saved values, steering settings, volume and ad or URL counters. ChooseMode holds the
 * click-and-wait path from the main menu to the vehicle panel that most tests share.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuStartWritesMissingDefaultsAndKeepsSavedValues()
    {
        // The first start on empty saved values writes the defaults: 100 coins, "lock" 1, vehicle
        // 0 owned, vehicle 7 not, plus the control and vehicle keys.
        Start("home");

        Assert.Equal(100, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("V0L"));
        Assert.True(PlayerPrefs.HasKey("V7L") && PlayerPrefs.HasKey("Control") && PlayerPrefs.HasKey("SV"));
        Assert.Equal(0, PlayerPrefs.GetInt("V7L"));
        // The tip shown is one of the menu's tips, the privacy popup is open and an ads manager
        // exists.
        Assert.Contains(home.Menu.tipText.text, home.Menu.tips);
        Assert.True(home.PrivacyPopup.activeSelf);
        Assert.True(AdsManager.instance);

        // Values saved before a second start must survive it: 900 coins stay.
        PlayerPrefs.SetInt("PlayerCoin", 900);
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("CheckRestart", 1);
        PlayerPrefs.SetInt("RemoveAds", 1);
        // "Sound" 1 mutes the listener, "CheckRestart" is reset to 0, and "RemoveAds" 1 leaves no
        // ads manager instance.
        Start("home");

        Assert.Equal(900, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("CheckRestart"));
        Assert.False(AdsManager.instance);
    }

    [Fact]
    public void PrivacyConsentIsStoredClosesThePopupAndReachesTheAdsManager()
    {
        Start("home");
        // Consent starts as true on the ads manager.
        Assert.True(AdsManager.instance.userConsent);

        // Setting consent with 1 closes the popup, keeps it closed on the next start and gives the
        // ads manager a consent of false.
        home.Menu.SetUserConsent(1);

        Assert.False(home.PrivacyPopup.activeSelf);
        Start("home");
        Assert.False(home.PrivacyPopup.activeSelf);
        Assert.False(AdsManager.instance.userConsent);
    }

    [Fact]
    public void MainMenuButtons()
    {
        Start("home");

        // Play fades the black screen to full alpha within 0.1 s, swaps to the mode panel by 0.22
        // s and shows one interstitial.
        home.Menu.OnClickPlay();
        Host.Step(0.1f);
        Assert.Equal(1f, home.BlackScreen.GetComponent<Image>().color.a, 2);
        Assert.False(home.ModePanel.activeSelf);
        Host.Step(0.12f);
        Assert.True(home.ModePanel.activeSelf);
        Assert.False(home.MainMenuPanel.activeSelf);
        Assert.Equal(1, InterstitialAd.shows);

        home.Menu.OnCLickExit();
        Assert.True(home.ExitPopup.activeSelf);
        home.Menu.OnClickNo();
        Assert.False(home.ExitPopup.activeSelf);
        // Yes on the exit popup asks the host to quit.
        home.Menu.OnClickYes();
        Assert.True(Host.QuitRequested);

        home.Menu.OnCLickRateUs();
        home.Menu.OnClickMoreGames();
        home.Menu.OnClickFacebookIcon();
        // Rate us opens the store page for this app identifier; the other two links must be https.
        Assert.Equal("market://details?id=" + Application.identifier, Host.OpenedURLs[0]);
        Assert.All(Host.OpenedURLs.Skip(1), url => Assert.StartsWith("https://", url));

        home.Menu.OnClickSetting();
        Assert.True(home.SettingPanel.activeSelf);
    }

    [Fact]
    public void SettingsSwitchSoundAndControlsAndClose()
    {
        Start("home");
        home.Menu.OnClickSetting();
        Host.Step(0.1f);
        Setting settings = home.Settings;

        // Sound off saves 1 and mutes the listener. The button shown swaps to the one that turns
        // sound back on.
        settings.OnClickSoundOf();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(settings.SoundOn.activeSelf && !settings.SoundOf.activeSelf);
        settings.OnClickSoundOn();
        Assert.Equal(1, AudioListener.volume);
        Assert.True(settings.SoundOf.activeSelf && !settings.SoundOn.activeSelf);

        // Steering wheel control saves 2, turns the wheel on and the accelerometer off, and marks
        // only its own button green.
        settings.OnclickSterring();
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering && !RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.True(settings.GreenSterring.activeSelf && !settings.GreenTilt.activeSelf && !settings.GreenButtons.activeSelf);

        settings.OnclickCloseSetting(home.SettingPanel);
        Assert.False(home.SettingPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, 0, false, false)]
    [InlineData(1, 1, false, true)]
    [InlineData(2, 0, true, false)]
    public void SettingsRestoreTheSavedControlAndSound(int control, int sound, bool steeringWheel, bool accelerometer)
    {
        Start("home");
        PlayerPrefs.SetInt("Control", control);
        PlayerPrefs.SetInt("Sound", sound);
        // The wheel flag is set to the opposite of the expected value, so the check shows that
        // opening settings writes it.
        RCC_Settings.Instance.useSteeringWheelForSteering = !steeringWheel;

        home.Menu.OnClickSetting();
        Host.Step(0.1f);

        Assert.Equal(steeringWheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(accelerometer, RCC_Settings.Instance.useAccelerometerForSteering);
        // Control 0 marks buttons, 1 tilt and 2 the steering wheel. The volume is 1 minus the
        // saved sound value, for example sound 1 gives volume 0.
        Assert.Equal(new[] { control == 0, control == 1, control == 2 },
            new[] { home.Settings.GreenButtons.activeSelf, home.Settings.GreenTilt.activeSelf, home.Settings.GreenSterring.activeSelf });
        Assert.Equal(1 - sound, AudioListener.volume);
        Assert.Equal(sound == 1, home.Settings.SoundOn.activeSelf);
    }

    /// <summary>Main menu Play, then the mode button; the panels swap 0.2 s after each click.</summary>
    void ChooseMode(bool racing)
    {
        // The mode panel is shown by 0.3 s after Play. After the mode click the vehicle panel is
        // still hidden at 0.1 s and shown by 0.3 s.
        home.Menu.OnClickPlay();
        Host.Step(0.3f);
        if (racing)
        {
            home.Modes.OnClickPlayRacing();
        }
        else
        {
            home.Modes.OnClickPlayfree();
        }
        Host.Step(0.1f);
        Assert.False(home.VehiclePanel.activeSelf);
        Host.Step(0.2f);
    }

    [Fact]
    public void ModeSelectionSavesTheModeShowsCoinsAndGoesBack()
    {
        Start("home");
        ChooseMode(racing: false);
        // Free mode saves "gametype" 1 and racing saves 0. The coin text shows the default 100.
        Assert.Equal(1, PlayerPrefs.GetInt("gametype"));
        Assert.Equal("100", home.Modes.PlayerScore.text);
        Assert.True(home.VehiclePanel.activeSelf && !home.ModePanel.activeSelf);

        home.Vehicles.OnClickBack();
        Host.Step(0.3f);
        home.Modes.OnClickPlayRacing();
        Host.Step(0.3f);
        Assert.Equal(0, PlayerPrefs.GetInt("gametype"));

        home.Vehicles.OnClickBack();
        Host.Step(0.3f);
        // Back from modes returns to the main menu.
        home.Modes.OnClickBack();
        Host.Step(0.3f);
        Assert.True(home.MainMenuPanel.activeSelf && !home.ModePanel.activeSelf);
    }

    [Fact]
    public void VehicleSelectionStepsBuysAndPlaysInRacingMode()
    {
        Start("home");
        PlayerPrefs.SetInt("PlayerCoin", 1000);
        ChooseMode(racing: true);
        VehicalSelection vehicles = home.Vehicles;
        // The panel opens on vehicle 0 showing the 1000 saved coins.
        Assert.Equal("1000", vehicles.PLayerCoins.text);
        Assert.True(vehicles.Vehicels[0].activeSelf);

        // Vehicle 1 is locked: lock, buy button and a price of 800 show, and there is no play
        // button.
        vehicles.OnClickRight();
        Assert.True(vehicles.Vehicels[1].activeSelf && !vehicles.Vehicels[0].activeSelf);
        Assert.True(vehicles.Lock.activeSelf && vehicles.BuyBtn.activeSelf && !vehicles.PlayBtn.activeSelf);
        Assert.True(vehicles.PriceText.enabled);
        Assert.Equal("800", vehicles.PriceText.text);

        // Buying takes 1000 − 800 = 200 coins left, saves "V1L" as 1, updates the coin text and
        // swaps to the play button.
        vehicles.OnClickUnLock();
        Assert.Equal(200, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
        Assert.Equal("200", vehicles.PLayerCoins.text);
        Assert.True(vehicles.PlayBtn.activeSelf && !vehicles.BuyBtn.activeSelf && !vehicles.Lock.activeSelf);

        vehicles.OnClickRight();
        // Vehicle 2 costs more than 200, so the insufficient popup opens and neither coins nor
        // "V2L" change.
        vehicles.OnClickUnLock();
        Assert.True(vehicles.INSUFFIECIENT.activeSelf);
        Assert.Equal(200, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(0, PlayerPrefs.GetInt("V2L"));
        vehicles.OnClickInClose();
        Assert.False(vehicles.INSUFFIECIENT.activeSelf);

        vehicles.OnClickLeft();
        Assert.True(vehicles.PlayBtn.activeSelf && !vehicles.Lock.activeSelf && !vehicles.PriceText.enabled);
        // Playing the owned vehicle 1 saves it as "SV" and moves on to the level panel.
        vehicles.OnClickPlay();
        Host.Step(0.3f);
        Assert.Equal(1, PlayerPrefs.GetInt("SV"));
        Assert.True(home.LevelPanel.activeSelf && !home.VehiclePanel.activeSelf);
    }

    [Fact]
    public void VehicleStepsStopAtTheFirstAndTheLast()
    {
        Start("home");
        ChooseMode(racing: true);

        // Left at vehicle 0 stays there. Nine steps right stop at vehicle 7, the last of eight,
        // with only it shown.
        home.Vehicles.OnClickLeft();
        Assert.True(home.Vehicles.Vehicels[0].activeSelf);
        for (int i = 0; i < 9; i++)
        {
            home.Vehicles.OnClickRight();
        }
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 8).Where(i => home.Vehicles.Vehicels[i].activeSelf));
    }

    [Fact]
    public void FreeModePlayLoadsTheGameWithTheVehicleShown()
    {
        Start("home");
        // 2000 coins are enough to buy vehicle 2 after two steps right.
        PlayerPrefs.SetInt("PlayerCoin", 2000);
        ChooseMode(racing: false);
        home.Vehicles.OnClickRight();
        home.Vehicles.OnClickRight();
        home.Vehicles.OnClickUnLock();

        // In free mode Play loads the game scene directly rather than the level panel. It shows
        // car 2 alone and the camera follows it.
        home.Vehicles.OnClickPlay();
        Host.Step(0.1f);

        Assert.Equal("game", Host.SceneName);
        Assert.True(game.Cars[2].activeSelf && !game.Cars[0].activeSelf);
        Assert.Same(game.Cars[2].transform, game.Camera.playerCar);
    }

    [Fact]
    public void LevelSelectionOpensLevelsBelowLockAndLoadsTheChosenOne()
    {
        Start("home");
        PlayerPrefs.SetInt("lock", 3);
        ChooseMode(racing: true);
        home.Vehicles.OnClickPlay();
        Host.Step(0.3f);

        // Back from the level grid shows one interstitial and returns to the vehicle panel.
        home.Levels.OnClickBack();
        Assert.Equal(1, InterstitialAd.shows);
        Host.Step(0.3f);
        Assert.True(home.VehiclePanel.activeSelf && !home.LevelPanel.activeSelf);

        home.Vehicles.OnClickPlay();
        Host.Step(0.3f);
        // With "lock" at 3, level 2 is open. Choosing it saves it as "SM" and loads the game on
        // that mission.
        home.Levels.OnClickLevel(2);
        Host.Step(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("SM"));
        Assert.Equal("game", Host.SceneName);
        Assert.True(game.Missions[2].activeSelf);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(3)]
    public void LevelsFromTheSavedLockUpAreLocked(int savedLock)
    {
        Start("home");
        PlayerPrefs.SetInt("lock", savedLock);
        home.LevelPanel.SetActive(true);
        Host.Step(0.1f);

        // Level i is locked when i is at least the saved lock. A locked level shows its lock,
        // disables its button and hides the button's first child. With lock 3, levels 0 to 2 open;
        // with lock 0, all 20 stay locked.
        for (int i = 0; i < 20; i++)
        {
            Transform button = home.Levels.Locks[i].transform.parent;
            bool locked = i >= savedLock;
            Assert.Equal(locked, home.Levels.Locks[i].activeSelf);
            Assert.Equal(!locked, button.GetComponent<Button>().enabled);
            Assert.Equal(!locked, button.GetChild(0).gameObject.activeSelf);
        }
    }
}
