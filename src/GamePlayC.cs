/*
 * Runs one play session of the "game" scene, in either mission mode or endless mode. Start reads
 * the stored mode, mission and vehicle indexes, turns on the matching objects and points the
 * camera at the car. When the public static MissionComplete or MissionFailed flag is set, Update
 * consumes it to open a result panel, pay rewards, raise the unlock level and request an
 * interstitial from AdsManager. Pause and result screens drop timeScale to 0.0001, and Next and
 * Restart put it back to 1 before reloading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayC : MonoBehaviour
{
    public RCC_Camera MainCamera;

    public GameObject[] Missions = new GameObject[0];
    public GameObject[] PlayerCars = new GameObject[0];
    private int CurrentMission = 1;
    private int CurrentVehical = 1;

    private RCC_CarControllerV3 rccCar;

    public GameObject LevelComplete;
    public GameObject LevelFailed;
    public GameObject Pause;
    public GameObject GamePLay;
    public GameObject loading;
    public GameObject next;
    public GameObject SettingPanel;
    public GameObject Endless;
    public GameObject hand;

    public Text timeText;
    public Text earningText;

    public GameObject SoundOn;
    public GameObject SoundOf;

    private float resetTimer;

    public Material[] SkyBoxes = new Material[0];

    public int[] levelRewards;

    public static bool MissionComplete = false;
    public static bool MissionFailed = false;

    private void Start()
    {
        // OnClickRestart stores 1 here, so a restart skips the random skybox pick; every other
        // entry takes a random entry from SkyBoxes.
        if (PlayerPrefs.GetInt("CheckRestart") == 1)
        {
        }
        else
        {
            RenderSettings.skybox = SkyBoxes[Random.Range(0, SkyBoxes.Length)];
        }

        Time.timeScale = 1f;

        // gametype 0 is mission mode, indexed by "SM"; any other value turns on the endless setup
        // instead.
        if (PlayerPrefs.GetInt("gametype") == 0)
        {
            CurrentMission = PlayerPrefs.GetInt("SM");

            if (CurrentMission == 0)
            {
                hand.SetActive(true);
            }
            // The hint is hidden after 5 seconds in every mission, even when it was never shown.
            Invoke("DisableHand", 5);

            Missions[CurrentMission].SetActive(true);
        }
        else
        {
            Endless.SetActive(true);
        }

        // "SV" indexes PlayerCars in both modes. The car's RCC_CarControllerV3 is kept for the
        // wheel check in ResetCar.
        CurrentVehical = PlayerPrefs.GetInt("SV");

        PlayerCars[CurrentVehical].SetActive(true);
        rccCar = PlayerCars[CurrentVehical].GetComponent<RCC_CarControllerV3>();

        loading.SetActive(false);

        MainCamera.playerCar = PlayerCars[CurrentVehical].transform;
    }

    void DisableHand()
    {
        hand.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("game");
        }

        // Each flag is cleared before acting, so each time it is set is handled once. Completion
        // opens after a 1 second Invoke measured in scaled time, while failure opens at once.
        if (MissionComplete)
        {
            MissionComplete = false;
            Invoke("MissionCompleteFun", 1f);
        }

        if (MissionFailed)
        {
            MissionFailed = false;
            MissionFailedFun();
        }
    }

    public void MissionCompleteFun()
    {
        // Mission 20 hides the Next button on its completion panel.
        if (CurrentMission == 20)
        {
            next.SetActive(false);
        }

        GamePLay.SetActive(false);
        Pause.SetActive(false);

        // levelRewards needs an entry for every mission index in use.
        earningText.text = "Cash Earned: " + levelRewards[CurrentMission];

        int coins = PlayerPrefs.GetInt("PlayerCoin");
        coins = coins + levelRewards[CurrentMission];
        PlayerPrefs.SetInt("PlayerCoin", coins);

        LevelComplete.SetActive(true);

        // A scale of 0.0001 slows play about ten thousandfold without stopping time outright.
        Time.timeScale = 0.0001f;

        // "lock" only ever rises. Finishing mission 3 raises it to 5 unless it is already 5 or
        // more.
        if (PlayerPrefs.GetInt("lock") < (CurrentMission + 2))
        {
            PlayerPrefs.SetInt("lock", (CurrentMission + 2));
        }

        // The Unity object test skips the ad when no AdsManager exists or it has been destroyed.
        if (AdsManager.instance)
        {
            AdsManager.instance.ShowInterstitial(2);
        }
    }

    public void MissionFailedFun()
    {
        GamePLay.SetActive(false);
        LevelFailed.SetActive(true);

        Time.timeScale = 0.0001f;

        if (AdsManager.instance)
        {
            AdsManager.instance.ShowInterstitial(2);
        }
    }

    /// <summary>
    /// A 2 second cooldown on scaled Time.time limits resets. The car is raised 1.5 units and moved
    /// 1 unit along x or z, chosen by the quadrant its yaw falls in, and the direction table
    /// differs when the front-left wheel touches ground. A yaw of exactly 0, 90, 180 or 270 matches
    /// no branch, so the car stays put but the cooldown still starts.
    /// </summary>
    public void ResetCar()
    {
        if (Time.time > resetTimer)
        {
            resetTimer = Time.time + 2.0f;

            Transform currentTransform = PlayerCars[CurrentVehical].transform;

            // Raise the car and nudge it sideways from its current position
            WheelHit GroundHit;
            // Example: a grounded car at yaw 45 moves to x - 1, while an airborne car at yaw 45
            // moves to z - 1.
            if (rccCar.FrontLeftWheelCollider.wheelCollider.GetGroundHit(out GroundHit))
            {
                if ((currentTransform.eulerAngles.y > 0f) && (currentTransform.eulerAngles.y < 90f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x - 1, currentTransform.position.y + 1.5f, currentTransform.position.z);
                }
                else if ((currentTransform.eulerAngles.y > 90f) && (currentTransform.eulerAngles.y < 180f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x, currentTransform.position.y + 1.5f, currentTransform.position.z + 1);
                }
                else if ((currentTransform.eulerAngles.y > 180f) && (currentTransform.eulerAngles.y < 270f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x + 1, currentTransform.position.y + 1.5f, currentTransform.position.z);
                }
                else if ((currentTransform.eulerAngles.y > 270f) && (currentTransform.eulerAngles.y < 360f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x, currentTransform.position.y + 1.5f, currentTransform.position.z - 1);
                }
            }
            else
            {
                if ((currentTransform.eulerAngles.y > 0f) && (currentTransform.eulerAngles.y < 90f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x, currentTransform.position.y + 1.5f, currentTransform.position.z - 1);
                }
                else if ((currentTransform.eulerAngles.y > 90f) && (currentTransform.eulerAngles.y < 180f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x - 1, currentTransform.position.y + 1.5f, currentTransform.position.z);
                }
                else if ((currentTransform.eulerAngles.y > 180f) && (currentTransform.eulerAngles.y < 270f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x, currentTransform.position.y + 1.5f, currentTransform.position.z + 1);
                }
                else if ((currentTransform.eulerAngles.y > 270f) && (currentTransform.eulerAngles.y < 360f))
                {
                    currentTransform.position = new Vector3(currentTransform.position.x + 1, currentTransform.position.y + 1.5f, currentTransform.position.z);
                }
            }
        }
    }

    public void OnClickNext()
    {
        PlayerPrefs.SetInt("CheckRestart", 0);
        LevelComplete.SetActive(false);

        // Mission indexes wrap after 19: 18 becomes 19, and 19 or higher becomes 0.
        if (CurrentMission < 19)
        {
            CurrentMission++;
        }
        else
        {
            CurrentMission = 0;
        }

        // Storing "SM" before the reload makes Start open the new mission.
        PlayerPrefs.SetInt("SM", CurrentMission);

        loading.SetActive(true);
        Time.timeScale = 1f;
        SceneManager.LoadScene("game");
    }
    public void OnclickPause()
    {
        Pause.SetActive(true);
        // Pausing requests an interstitial with priority 1, which tries Chartboost first.
        Time.timeScale = 0.0001f;

        if (AdsManager.instance)
        {
            AdsManager.instance.ShowInterstitial(1);
        }
    }
    public void OnClickResume()
    {
        Pause.SetActive(false);
        Time.timeScale = 1f;
    }
    public void OnClickRestart()
    {
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("CheckRestart", 1);
        SceneManager.LoadScene("game");
    }

    public void OnClickMainMenu()
    {
        // LoadScene finishes on a later frame, so the interstitial request below still runs from
        // this scene.
        PlayerPrefs.SetInt("CheckRestart", 0);
        SceneManager.LoadScene("home");

        if (AdsManager.instance)
        {
            AdsManager.instance.ShowInterstitial(1);
        }
    }

    /// <summary>
    /// "Sound" 0 means audio on and 1 means muted; GamePlayController applies the same values in
    /// its Start.
    /// </summary>
    public void OnClickSoundOn()
    {
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        PlayerPrefs.SetInt("Sound", 0);
        AudioListener.volume = 1;
    }
    public void OnClickSoundOf()
    {
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        PlayerPrefs.SetInt("Sound", 1);
        AudioListener.volume = 0;
    }
    /// <summary>
    /// The settings panel replaces the pause panel, and closing it brings the pause panel back.
    /// </summary>
    public void OnClickSetting()
    {
        Pause.SetActive(false);
        SettingPanel.SetActive(true);
    }
    public void OnClickSettingClose()
    {
        Pause.SetActive(true);
        SettingPanel.SetActive(false);
    }
}
