/*
 * Plays missions of the game scene as a player reaches them: PlayMission starts the home scene,
 * saves the car index and picks a level, and Enter fires a car's trigger on one of the mission's
 * zones. The tests then step time and check the controller's panels, texts, saved coins and
 * progress, the ad counters and the time scale. The last few tests build smaller scenes of their
 * own to check the helicopter, a spinning prop and the music.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameSceneTests : GameTest
{
    /// <summary>Mission SM with car SV, chosen from the level grid as a player would.</summary>
    void PlayMission(int mission, int vehicle = 0)
    {
        Start("home");
        PlayerPrefs.SetInt("SV", vehicle);
        home.Levels.OnClickLevel(mission);
        Host.Step(0.1f);
    }

    void Enter(string zone)
    {
        // The car and mission are read back from the saved "SV" and "SM", so Enter always acts on
        // the mission that is playing.
        GameObject car = game.Cars[PlayerPrefs.GetInt("SV")];
        // Child 0 is the parking zone; any other zone name, such as "GameOver", picks child 1.
        GameObject marker = game.Missions[PlayerPrefs.GetInt("SM")].transform.GetChild(zone == "Parking" ? 0 : 1).gameObject;
        car.SendMessage("OnTriggerEnter", marker.GetComponent<Collider>());
    }

    [Fact]
    public void ParkingCompletesTheMissionASecondLaterAndNextMovesOn()
    {
        // Mission 2 with car 3 must show only that mission and car, follow car 3 with the camera
        // and choose one of the scene's skyboxes.
        PlayMission(2, vehicle: 3);
        Assert.True(game.Missions[2].activeSelf && game.Cars[3].activeSelf);
        Assert.Same(game.Cars[3].transform, game.Camera.playerCar);
        Assert.Contains(RenderSettings.skybox, GameScene.SkyBoxes);
        Assert.False(game.Play.loading.activeSelf);

        Enter("Parking");
        // Completion waits about a second: the panel is still hidden at 0.8 s and shown by 1.1 s.
        Host.Step(0.8f);
        Assert.False(game.Play.LevelComplete.activeSelf);
        Host.Step(0.3f);
        Assert.True(game.Play.LevelComplete.activeSelf);
        // The 700 earned on the default 100 coins gives 800. "lock" becomes 4, one ad is shown and
        // time nearly stops.
        Assert.Equal("Cash Earned: 700", game.Play.earningText.text);
        Assert.Equal(800, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(4, PlayerPrefs.GetInt("lock"));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(1, Advertisement.shows);

        // Next saves mission 3, shows it and hides the complete panel.
        game.Play.OnClickNext();
        Host.Step(0.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("SM"));
        Assert.True(game.Missions[3].activeSelf && !game.Play.LevelComplete.activeSelf);
    }

    [Fact]
    public void NextAfterTheLastMissionWrapsToTheFirstAndLockIsNeverLowered()
    {
        // Mission 19 is the last one. "lock" is raised to 25 after the scene starts, so completing
        // the mission must leave the higher value as it is.
        PlayerPrefs.SetInt("lock", 20);
        PlayMission(19);
        PlayerPrefs.SetInt("lock", 25);
        Enter("Parking");
        Host.Step(1.1f);
        Assert.Equal(25, PlayerPrefs.GetInt("lock"));

        // Next after the last mission wraps to mission 0.
        game.Play.OnClickNext();
        Host.Step(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("SM"));
        Assert.True(game.Missions[0].activeSelf);
    }

    [Fact]
    public void GameOverZoneFailsTheMission()
    {
        PlayMission(1);
        // The non-parking zone fails the mission, hides the gameplay panel and nearly stops time.
        Enter("GameOver");
        Host.Step(0.1f);
        Assert.True(game.Play.LevelFailed.activeSelf && !game.Play.GamePLay.activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void TheHintShowsOnTheFirstMissionForFiveSeconds(int mission, bool shown)
    {
        // The hand hint appears only on mission 0 and is hidden after five seconds in both cases.
        PlayMission(mission);
        Assert.Equal(shown, game.Play.hand.activeSelf);
        Host.Step(5f);
        Assert.False(game.Play.hand.activeSelf);
    }

    [Fact]
    public void EndlessModeShowsEndlessAndNoMission()
    {
        Start("home");
        // Saved "gametype" 1 makes the game scene show the endless panel and leaves every mission
        // hidden.
        PlayerPrefs.SetInt("gametype", 1);
        home.Levels.OnClickLevel(4);
        Host.Step(0.1f);
        Assert.True(game.Play.Endless.activeSelf);
        Assert.DoesNotContain(game.Missions, mission => mission.activeSelf);
    }

    [Fact]
    public void PauseSettingsSoundRestartReloadAndMainMenu()
    {
        PlayMission(1);
        // An interstitial is cached first, so pausing has one to show and the count goes to 1.
        Chartboost.cacheInterstitial(CBLocation.Default);

        game.Play.OnclickPause();
        Assert.True(game.Play.Pause.activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(1, Chartboost.shows);
        game.Play.OnClickSetting();
        Assert.True(game.Play.SettingPanel.activeSelf && !game.Play.Pause.activeSelf);
        // Sound off saves "Sound" as 1 and mutes the listener; sound on brings the volume back to
        // 1.
        game.Play.OnClickSoundOf();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        game.Play.OnClickSoundOn();
        Assert.Equal(1, AudioListener.volume);
        game.Play.OnClickSettingClose();
        Assert.True(game.Play.Pause.activeSelf && !game.Play.SettingPanel.activeSelf);
        game.Play.OnClickResume();
        Assert.False(game.Play.Pause.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Restart keeps the skybox the player has, checked with a new material set just before.
        var chosen = new Material();
        RenderSettings.skybox = chosen;
        game.Play.OnClickRestart();
        Host.Step(0.1f);
        Assert.Same(chosen, RenderSettings.skybox);

        GamePlayC before = game.Play;
        // Pressing R reloads the scene, as the new controller shows.
        Host.Frame(KeyCode.R);
        Assert.NotSame(before, game.Play);

        game.Play.OnClickMainMenu();
        Host.Frame();
        Assert.Equal("home", Host.SceneName);
        // Going to the main menu also resets "CheckRestart" to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("CheckRestart"));
    }

    [Theory]
    [InlineData(45, true, -1, 0)]
    [InlineData(135, true, 0, 1)]
    [InlineData(225, true, 1, 0)]
    [InlineData(315, true, 0, -1)]
    [InlineData(45, false, 0, -1)]
    [InlineData(135, false, -1, 0)]
    [InlineData(225, false, 0, 1)]
    [InlineData(315, false, 1, 0)]
    public void ResetCarLiftsAndShiftsByHeadingAtMostOnceInTwoSeconds(float heading, bool grounded, float dx, float dz)
    {
        // Two resets in a row move the car only once: it is lifted to y 1.5 and shifted one unit
        // by its heading. For example, grounded at 45° it goes from (10, 0, 10) to (9, 1.5, 10),
        // and not grounded at 45° to (10, 1.5, 9). Each not-grounded row is the grounded shift of
        // the previous quadrant.
        PlayMission(1);
        Transform car = game.Cars[0].transform;
        car.GetComponentInChildren<WheelCollider>().isGrounded = grounded;
        car.rotation = Quaternion.Euler(0, heading, 0);
        car.position = new Vector3(10, 0, 10);

        game.Play.ResetCar();
        game.Play.ResetCar();
        Assert.Equal(new[] { 10 + dx, 1.5f, 10 + dz }, new[] { car.position.x, car.position.y, car.position.z });

        // After 2.1 s a reset is allowed again and lifts the car another 1.5, to y 3.
        Host.Step(2.1f);
        game.Play.ResetCar();
        Assert.Equal(3f, car.position.y);
    }

    [Fact]
    public void HelicopterStartsAtARandomPointHoldsItsSpeedTumblesWhenHitAndExplodesOnCollision()
    {
        HelicopterMovement helicopter = null;
        Load("game", () =>
        {
            helicopter = Make.Add<HelicopterMovement>("Helicopter", null);
            helicopter.explosion = Host.Prefab("Explosion");
            helicopter.explosion.tag = "Explosion";
            helicopter.gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            helicopter.rotorMain = Make.Child("RotorMain", helicopter.gameObject).transform;
            helicopter.rotorBack = Make.Child("RotorBack", helicopter.gameObject).transform;
            Make.Add<CapsuleCollider>("Body", helicopter.gameObject);
            // The three spawn points lie at x 0, 100 and 200, so the helicopter's x tells which
            // one it started at.
            helicopter.randPos = Enumerable.Range(1, 3).Select(n => Make.Child("Point " + n, null).transform).ToArray();
            for (int i = 0; i < 3; i++)
            {
                helicopter.randPos[i].position = new Vector3(100 * i, 50, 0);
                helicopter.randPos[i].rotation = Quaternion.Euler(0, 90, 0);
            }
        });
        Host.Load("game");
        Host.Step(3f);

        Assert.Contains(helicopter.randPos, point => point.position.x == helicopter.transform.position.x);
        Vector3 velocity = helicopter.GetComponent<Rigidbody>().velocity;
        // After three seconds it holds about 5 to 5.5 units a second along x, and the main rotor
        // has turned away from 0°.
        Assert.InRange(velocity.x, 5f, 5.5f);
        Assert.InRange(helicopter.rotorMain.eulerAngles.z, 1f, 359f);

        // A hit disables the body collider and frees the rotation so it tumbles. It is still there
        // at 9.8 s and destroyed by 10.1 s, which the Unity bool test of the destroyed object
        // shows.
        helicopter.Hit();
        Assert.False(helicopter.GetComponentInChildren<CapsuleCollider>().enabled);
        Assert.Equal(RigidbodyConstraints.None, helicopter.GetComponent<Rigidbody>().constraints);
        Host.Step(9.8f);
        Assert.True(helicopter);
        Host.Step(0.3f);
        Assert.False(helicopter);

        // The reload runs the builder again, so the field holds a fresh helicopter for the
        // collision, which destroys it and leaves a tagged explosion.
        Host.Load("game");
        helicopter.gameObject.SendMessage("OnCollisionEnter", new Collision(null));
        Host.Frame();
        Assert.False(helicopter);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Explosion"));
    }

    [Fact]
    public void PropsSpinTwentyFiveDegreesASecond()
    {
        rotatearound prop = null;
        Load("game", () => prop = Make.Add<rotatearound>("Windmill", null));
        Host.Step(1f);
        // One second at 25° a second gives a y angle of about 25.
        Assert.Equal(25f, prop.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void MusicStartsARandomClipChangesToTheNextAndWraps()
    {
        SoundManager music = null;
        AudioManager startSound = null;
        AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip() };
        // The start clip is random, so a few starts cover the clips that the change must move on from.
        for (int start = 0; start < 10; start++)
        {
            Load("game", () =>
            {
                music = Make.Add<AudioSource>("Music", null).gameObject.AddComponent<SoundManager>();
                music.bgClips = clips;
                startSound = Make.Add<AudioManager>("StartSound", null);
                startSound.Source = startSound.gameObject.AddComponent<AudioSource>();
            });
            Host.Step(0.1f);
            AudioSource source = music.GetComponent<AudioSource>();
            Assert.True(source.isPlaying);
            // The index of the random start clip sets where ChangeBGClip must go: each call moves
            // on one clip, wrapping after the third. From clip 2 the clips are 0, 1, then 2.
            int playing = System.Array.IndexOf(clips, source.clip);
            for (int i = 1; i <= 3; i++)
            {
                music.ChangeBGClip();
                Assert.Same(clips[(playing + i) % 3], source.clip);
            }
        }

        // A one-shot clip goes to the same source, and the start sound plays on its own source.
        music.PlayOneShotClip(clips[1]);
        Assert.Same(clips[1], music.GetComponent<AudioSource>().lastOneShot);
        startSound.PlayStartSound();
        Assert.True(startSound.Source.isPlaying);
    }
}
