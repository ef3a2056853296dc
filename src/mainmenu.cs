/*
 * Drives the main menu. A black overlay fades out when the menu is enabled, and fades back in
 * before the vehicle selection panel replaces the menu. Start resets the time scale and shows a
 * random tip. It spawns the ads manager prefab unless ads were removed, and opens the privacy
 * popup until consent is stored. It then writes default PlayerPrefs values for coins, vehicle and
 * level keys, settings and sound, but only for keys not yet present, and applies the sound setting
 * to the global volume. Button handlers open panels, store pages or links, quit the app, or record
 * consent.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour
{
	public GameObject MainMenu;
	public GameObject VehicalSelection;
	public GameObject Exit;
	public GameObject BlackScreen;
	public GameObject play;
	public GameObject rateus;
	public GameObject moregames;
	public GameObject Setting;
	public GameObject privacyPopup;
	public GameObject adsManager;
	public Text tipText;

	public string[] tips;
    private void OnEnable()
    {
		// Fades the overlay to transparent over 0.2 s; the 0.3 s Invoke deactivates it only after
		// the fade has finished, so it stops covering the menu.
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(),0, 0.2f);
		Invoke("disableblackScreen", 0.3f);
	}
	void disableblackScreen()
	{
		BlackScreen.SetActive(false);
	}

    #region Start
    void Start()
	{
		// Invoke runs on scaled time, so a time scale left at 0 would keep the delayed overlay and
		// panel calls from ever firing.
		Time.timeScale = 1;
		MainMenu.SetActive(true);
		VehicalSelection.SetActive(false);
		// Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1;
		// tips must hold at least one entry.
		tipText.text = tips[Random.Range(0, tips.Length)];
		
		// GetInt returns 0 for a missing key, so the ads manager is spawned on a first run and on
		// every run until RemoveAds is set nonzero.
		if(PlayerPrefs.GetInt("RemoveAds")==0)
		{
			Instantiate(adsManager);
		}

		if (!PlayerPrefs.HasKey("UserConsent"))
		{
			// Shown on every Start until SetUserConsent creates the key, whatever value it stores.
			privacyPopup.SetActive(true);
		}
		
		#region PlayerPrefs

		//************************************************COIN
		if (PlayerPrefs.HasKey("PlayerCoin"))
		{

		}
		else
		{
			// Each block below writes a default only when its key is absent, so saved progress is
			// never overwritten; a fresh install starts with 100 coins.
			PlayerPrefs.SetInt("PlayerCoin", 100);
		}

		//************************************************V1
		if (PlayerPrefs.HasKey("V1M"))
		{

		}
		else
		{
			// V1M defaults to 1 while V2M to V7M default to 0.
			PlayerPrefs.SetInt("V1M", 1);
		}
		//************************************************V2
		if (PlayerPrefs.HasKey("V2M"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V2M", 0);
		}
		//************************************************V3
		if (PlayerPrefs.HasKey("V3M"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V3M", 0);
		}
		//************************************************V4
		if (PlayerPrefs.HasKey("V4M"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V4M", 0);
		}
		//************************************************V5
		if (PlayerPrefs.HasKey("V5M"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V5M", 0);
		}
		//************************************************V6
		if (PlayerPrefs.HasKey("V6M"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V6M", 0);
		}
		//************************************************V7
		if (PlayerPrefs.HasKey("V7M"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V7M", 0);
		}
		//************************************************lock
		if (PlayerPrefs.HasKey("lock"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("lock", 1);
		}
		//************************************************V0L
		if (PlayerPrefs.HasKey("V0L"))
		{

		}
		else
		{
			// Likewise V0L starts at 1, and V1L to V7L start at 0.
			PlayerPrefs.SetInt("V0L", 1);
		}
		//************************************************V1L
		if (PlayerPrefs.HasKey("V1L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V1L", 0);
		}
		//************************************************V2L
		if (PlayerPrefs.HasKey("V2L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V2L", 0);
		}
		//************************************************V3L
		if (PlayerPrefs.HasKey("V3L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V3L", 0);
		}
		//************************************************V4L
		if (PlayerPrefs.HasKey("V4L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V4L", 0);
		}
		//************************************************V5L
		if (PlayerPrefs.HasKey("V5L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V5L", 0);
		}
		//************************************************V6L
		if (PlayerPrefs.HasKey("V6L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V6L", 0);
		}
		//************************************************V7L
		if (PlayerPrefs.HasKey("V7L"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("V7L", 0);
		}


		//************************************************SM
		if (PlayerPrefs.HasKey("SM"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("SM", 0);
		}
		//************************************************SV
		if (PlayerPrefs.HasKey("SV"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("SV", 0);
		}

		//************************************************control

		if (PlayerPrefs.HasKey("Control"))
		{

		}
		else
		{
			PlayerPrefs.SetInt("Control", 0);
		}

		//************************************************Sound
		if (PlayerPrefs.HasKey("Sound"))
		{
			
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 0);
		}
		// Sound 0 means on (volume 1) and 1 means muted (volume 0); any other stored value leaves
		// the volume as it was.
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			AudioListener.volume = 1;
		}
		else if (PlayerPrefs.GetInt("Sound") == 1)
		{
			AudioListener.volume = 0;
		}

		// Both branches store 0, so CheckRestart is reset on every Start.
		if (PlayerPrefs.HasKey("CheckRestart"))
		{
			PlayerPrefs.SetInt("CheckRestart", 0);
		}
		else
		{
			PlayerPrefs.SetInt("CheckRestart", 0);
		}

		#endregion
	}
    #endregion

    #region OnClickPlay
    public void OnClickPlay()
	{
		BlackScreen.SetActive(true);
		// Fades the overlay in over 0.1 s; ShowNext then swaps the panels at 0.2 s, once the
		// overlay is opaque.
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.1f);
		Invoke("ShowNext", 0.2f);
		// Skips the interstitial when AdsManager.instance is null or destroyed.
		if(AdsManager.instance)
		{
			AdsManager.instance.ShowInterstitial((int)Ads.Admob);
		}
		
	}

	public void ShowNext()
	{
		MainMenu.SetActive(false);
		VehicalSelection.SetActive(true);
	}

	public void OnCLickExit()
	{
		Exit.SetActive(true);
	}
	public void OnCLickRateUs()
	{

		Application.OpenURL("market://details?id=" + Application.identifier);
	}
	public void OnClickMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
	}
	public void OnClickFacebookIcon()
	{
		Application.OpenURL("https://www.facebook.com/examplegamestudio/");
	}
	
	public void OnClickYes()
	{
		 // Has no effect in the editor; closes the player in builds.
		 Application.Quit();

	}
	public void OnClickNo()
	{
		Exit.SetActive(false);
	}
	#endregion

	#region OnClickSetting
	//Setting Button
	public void OnClickSetting()
	{
		Setting.SetActive(true);
	}

	public void SetUserConsent(int a)
	{
		// Any stored value counts as answered, because Start checks only HasKey.
		PlayerPrefs.SetInt("UserConsent", a);

		privacyPopup.SetActive(false);
	}
	#endregion
}											
