/*
 * Settings panel for sound and steering input. Start reads the saved "Control" and "Sound" values
 * and replays the matching click handler, so the highlighted buttons, the RCC_Settings steering
 * flags and the saved prefs agree from the start; each handler keeps those three in step when
 * tapped.
 */
using UnityEngine;

public class Setting : MonoBehaviour {
    public GameObject SoundOn;
    public GameObject SoundOf;
    public GameObject WhiteButtons;
    public GameObject GreenButtons;
    public GameObject WhiteTilt;
    public GameObject GreenTilt;
    public GameObject WhiteSterring;
    public GameObject GreenSterring;
    
	// Use this for initialization
	void Start () {

        // "Control" 0 means buttons, 1 tilt and 2 steering wheel; with nothing saved GetInt gives
        // 0, and any other value leaves the controls untouched.
        if(PlayerPrefs.GetInt("Control")==0)
        {
            OnclickButtons();
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            OnclickTilt();
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            OnclickSterring();
        }

        // "Sound" 0 means on and any other value off, so with nothing saved the sound starts on.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            OnClickSoundOn();
        }
        else
        {
            OnClickSoundOf();
        }
    }
	
    public void OnclickCloseSetting(GameObject Target)
    {
        Target.SetActive(false);

    }
    //soundOn
    public void OnClickSoundOn()
    {
        // Sound on shows the SoundOf object and hides SoundOn; OnClickSoundOf does the reverse and
        // mutes all audio through AudioListener.volume.
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        PlayerPrefs.SetInt("Sound", 0);
        AudioListener.volume = 1f;
    }
    public void OnClickSoundOf()
    {
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        PlayerPrefs.SetInt("Sound", 1);
        AudioListener.volume = 0f;
    }
    //controlTypes
    public void OnclickSterring()
    {
        GreenSterring.SetActive(true);
        GreenButtons.SetActive(false);
        GreenTilt.SetActive(false);

        RCC_Settings.Instance.useSteeringWheelForSteering = true;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        PlayerPrefs.SetInt("Control", 2);
    }
    public void OnclickTilt()
    {
        GreenSterring.SetActive(false);
        GreenButtons.SetActive(false);
        GreenTilt.SetActive(true);

        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        PlayerPrefs.SetInt("Control", 1);

    }
    public void OnclickButtons()
    {
        GreenSterring.SetActive(false);
        GreenButtons.SetActive(true);
        GreenTilt.SetActive(false);

        // Buttons mode clears both RCC_Settings flags, so neither the wheel nor the accelerometer
        // steers.
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        PlayerPrefs.SetInt("Control", 0);

    }

}
