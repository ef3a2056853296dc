/*
 * Level-select panel: on start it shows the saved coin total and locks every level button from the
 * saved "lock" index up to index 19. Its level, play and back handlers fade a black overlay in and
 * then switch panels or load the "game" scene. Enabling or disabling the panel fades the overlay
 * out and hides it after the fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    public GameObject[] Locks = new GameObject[0];
    public GameObject Next;
    public GameObject Back;
    public GameObject current;
    public GameObject BlackScreen;
    private int VehicalSelected;
    public Text PlayerScore;
    private int PlayerCoins;
    // Use this for initialization
    void Start () {
        PlayerCoins = PlayerPrefs.GetInt("PlayerCoin");
        PlayerScore.text = PlayerCoins.ToString();
        VehicalSelected = PlayerPrefs.GetInt("SV");
        VehicalSelected++;
        int l = PlayerPrefs.GetInt("lock");
        // Locks needs at least twenty entries; levels below the saved "lock" value stay open, so
        // "lock" 5 locks indices 5 to 19, and with nothing saved GetInt gives 0 and all twenty are
        // locked.
        for (int i = 19; i >= l; i--)
        {

            Locks[i].SetActive(true);
            // A locked level's Button is disabled and its first child hidden, so each lock object
            // must sit directly under its level's Button.
            Locks[i].transform.parent.GetComponent<Button>().enabled = false;
            Locks[i].transform.parent.GetChild(0).gameObject.SetActive(false);

        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.2f);
        Invoke("disableblackScreen", 0.3f);
    }
    void disableblackScreen()
    {
        BlackScreen.SetActive(false);
    }
    public void OnClickPlay()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.1f);
        Invoke("showNext", 0.2f);
        SceneManager.LoadScene("game");
    }
    public void showNext()
    {
        Next.SetActive(true);
        current.SetActive(false);
        Back.SetActive(false);
    }
    public void OnClickBack()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.1f);
        // Invoke matches the method name exactly, so this runs ShowNext, which returns to Back,
        // not showNext.
        Invoke("ShowNext", 0.2f);
        if (AdsManager.instance)
        {
            AdsManager.instance.ShowInterstitial((int)Ads.Admob);
        }
    }
    public void ShowNext()
    {
        Next.SetActive(false);
        current.SetActive(false);
        Back.SetActive(true);
    }
    void OnDisable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0f, 0.2f);
        Invoke("disableblackScreen", 0.3f);
    }
    public void OnClickLevel(int i)
    {
        // The chosen level index is saved under "SM" before the game scene starts loading.
        PlayerPrefs.SetInt("SM", i);
        Next.SetActive(true);
        
       SceneManager.LoadSceneAsync("game");
    }

}
