/*
 * Runs the timed bus-route mode. Start applies the stored sound setting, spawns the bus prefab
 * chosen by "SV" at the start point of mission "SM", and turns on that mission object. Update
 * counts down the mission timer and advances to the next stop when the static ShowNextStop flag is
 * set. When the shared GamePlayC.MissionComplete flag is set, it pays the reward and raises the
 * unlock level. The pause and result panels drop timeScale to 0.0001.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{

    public RCC_Camera MainCamera;
    public GameObject[] Missions = new GameObject[0];
    public GameObject[] BusStops = new GameObject[0];
    public GameObject[] Bus = new GameObject[0];
    public GameObject[] StartP = new GameObject[0];
    public GameObject CurrentBus;
    /// <summary>
    /// Seconds left. It starts at 65 on each scene load, and OnClickNext resets it to 70.
    /// </summary>
    private float MissionTime = 65;
    private int CurrentMission = 1;
    private int CurrentVehical = 1;
    public GameObject next;

    public GameObject ITSSpawner;

    public Text TimeTxt;
    public Text Earning;

    public Text timecost;

    public GameObject Pause;
    public GameObject LevelFailed;
    public GameObject Levelcomplete;
    public GameObject gameplay;
    public GameObject SettingPanel;

    public static bool ShowNextStop = false;
    public static bool MissionComplete;
    public static bool MissionFailed;

    private void OnEnable()
    {

        // Finds the camera by the MainCamera tag, replacing any inspector value, before Start uses
        // it.
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>();
    }
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 1;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0;
        }
        // MissionFailed is static, so it keeps its value across scene loads and must be cleared
        // here.
        MissionFailed = false;
        CurrentMission = PlayerPrefs.GetInt("SM");
        CurrentVehical = PlayerPrefs.GetInt("SV");

        Time.timeScale = 1f;

        if (CurrentMission == 0)
        {
            CurrentBus = Instantiate(Bus[CurrentVehical], StartP[CurrentMission].transform.position, StartP[CurrentMission].transform.rotation);
        }
        else
        {
            CurrentBus = Instantiate(Bus[CurrentVehical], StartP[CurrentMission].transform.position, StartP[CurrentMission].transform.rotation);
        }

        Missions[CurrentMission].SetActive(true);

        MainCamera.playerCar = CurrentBus.transform;
    }


    private void Update()
    {
        // Example: with 64.6 seconds left the text shows "65", because the "00" format rounds.
        if (MissionTime > 0)
        {
            MissionTime = MissionTime - Time.deltaTime;
            TimeTxt.text = MissionTime.ToString("00");
        }
        else if (!MissionFailed)
        {
            MissionFailedfun();
            TimeTxt.text = "0";
            MissionFailed = true;
        }

        if (ShowNextStop)
        {
            ShowNextStop = false;
            // At mission 10 the flag is cleared and the active mission stays. Any other index
            // needs a Missions entry at CurrentMission + 1.
            if (CurrentMission == 10)
            {

            }
            else
            {
                Missions[CurrentMission].SetActive(false);
                CurrentMission++;
                Missions[CurrentMission].SetActive(true);
            }
        }
        // The vehicle's Parking zone sets GamePlayC's flag, so the bus route consumes that one.
        if (GamePlayC.MissionComplete)
        {
            GamePlayC.MissionComplete = false;
            MissionCompleteFun();
        }
    }
    public void MissionFailedfun()
    {
        LevelFailed.SetActive(true);
        Time.timeScale = 0.0001f;
    }
    /// <summary>
    /// Pays a flat 3500 coins and unlocks two past the finished index, as the car missions do.
    /// </summary>
    public void MissionCompleteFun()
    {
        if (CurrentMission == 10)
        {
            next.SetActive(false);
        }
        Earning.text = "3500";
        int coins = PlayerPrefs.GetInt("PlayerCoin");
        coins = coins + 3500;
        PlayerPrefs.SetInt("PlayerCoin", coins);
        timecost.text = MissionTime.ToString("00");

        Levelcomplete.SetActive(true);
        Time.timeScale = 0.0001f;

        if (PlayerPrefs.GetInt("lock") < (CurrentMission + 2))
        {

            PlayerPrefs.SetInt("lock", (CurrentMission + 2));
        }
    }
    /// <summary>
    /// "SM" stores the next mission, the one now in play. Missions must hold an entry at
    /// CurrentMission + 1.
    /// </summary>
    public void OnClickNext()
    {
        MissionTime = 70;
        Levelcomplete.SetActive(false);
        Missions[CurrentMission].SetActive(false);
        CurrentMission++;
        PlayerPrefs.SetInt("SM", CurrentMission);
        Missions[CurrentMission].SetActive(true);
        Time.timeScale = 1f;
    }
    public void OnclickPause()
    {
        Pause.SetActive(true);
        Time.timeScale = 0.0001f;
    }
    public void OnClickResume()
    {
        Pause.SetActive(false);
        Time.timeScale = 1f;
    }
    public void OnClickRestart()
    {
        // Destroy takes effect only at the end of the frame, so the object is also deactivated,
        // which hides it from tag searches at once.
        MainCamera.gameObject.SetActive(false);
        Destroy(MainCamera.gameObject);

        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnClickMainMenu()
    {
        Application.LoadLevel("home");
    }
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
