/*
 * Mode-select panel: shows the saved coin total, and its two play buttons store the chosen mode
 * under "gametype", 0 for racing and 1 for free, then move on to the Next panel once the black
 * overlay has faded in. The back button returns to Back the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeSelection : MonoBehaviour {
    public GameObject Next;
    public GameObject Back;
    public GameObject current;
    public GameObject BlackScreen;
    public GameObject loading;
    public Text PlayerScore;
    private int PlayerCoins;
    private int VehicalSelected;
    // Use this for initialization
    void Start () {
        PlayerCoins = PlayerPrefs.GetInt("PlayerCoin");
        VehicalSelected = PlayerPrefs.GetInt("SV");
        VehicalSelected++;

        PlayerScore.text = PlayerCoins.ToString();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.2f);
        // The 0.3 second delay outlasts the 0.2 second fade, so the overlay is hidden only after
        // it has turned fully clear.
        Invoke("disableblackScreen", 0.3f);
    }
    void disableblackScreen()
    {
        BlackScreen.SetActive(false);
    }
    public void OnClickPlayRacing()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.1f);
        Invoke("showNext", 0.2f);
        PlayerPrefs.SetInt("gametype", 0);
    }
    public void OnClickPlayfree()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.1f);
        // VehicalSelection reads this value to choose between loading the game at once and going
        // on to the next panel.
        PlayerPrefs.SetInt("gametype", 1);
        Invoke("showNext", 0.2f);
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
        // Invoke names are case-sensitive: "ShowNext" here goes back, while "showNext" above goes
        // forward.
        Invoke("ShowNext", 0.2f);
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
}
