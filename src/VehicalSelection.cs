/*
 * Vehicle-select panel run as a carousel over the Vehicels objects, with vehicalNumber as the
 * shared cursor into Vehicels and the VP price list. The arrows hide the current vehicle, show its
 * neighbour, print its price and read its "V{n}L" flag to choose between the locked buy layout and
 * the play button. Buying spends saved coins and sets that flag; play saves the cursor as "SV"
 * and, by the saved "gametype", either loads the game scene at once or fades to the Next panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicalSelection : MonoBehaviour
{
    public Text PLayerCoins;
    public Text PriceText;
    public GameObject Next;
    public GameObject Back;
    public GameObject current;
    public GameObject INSUFFIECIENT;
    public GameObject BuyImage;
    public GameObject BlackScreen;
    public GameObject Lock;
    public GameObject Unlocked;
    public GameObject PlayBtn;
    public GameObject BuyBtn;
    public GameObject loading;
    /// <summary>
    /// Cursor into Vehicels and VP; it starts at the saved "SV" and the arrow handlers keep it
    /// between 0 and 7.
    /// </summary>
    private int vehicalNumber;
    /// <summary>
    /// Copy of the saved "PlayerCoin" total, reloaded in OnEnable and written back after each
    /// purchase.
    /// </summary>
    private int playercoins;
    public string[] vehicalName = new string[0];
    public GameObject[] Vehicels = new GameObject[0];
    /// <summary>
    /// Price per vehicle, indexed like Vehicels; both arrays need eight entries for the arrows to
    /// reach index 7.
    /// </summary>
    public int[] VP = new int[0];
    private string gameID ="YOUR_GAME_ID";

    void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.2f);
        Invoke("disableblackScreen", 0.3f);
        // Reread on every enable, so coins earned or spent while the panel was hidden show up
        // here.
        playercoins = PlayerPrefs.GetInt("PlayerCoin");
        PLayerCoins.text = playercoins.ToString();
    }
    void disableblackScreen()
    {
        BlackScreen.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        vehicalNumber = PlayerPrefs.GetInt("SV");
        // Only the saved vehicle is switched on here; with nothing saved "SV" reads 0, so the
        // first vehicle shows. The arrows switch entries off as the cursor leaves them.
        Vehicels[vehicalNumber].SetActive(true);
    }

    public void OnClickPlay()
    {
        // In free mode ("gametype" 1) the shown vehicle is saved and the game scene loads at once.
        if (PlayerPrefs.GetInt("gametype") == 1)
        {
            // Free mode skips the fade: the cursor is saved, the asynchronous load begins and the
            // loading object is shown while it runs.
            PlayerPrefs.SetInt("SV", vehicalNumber);
            SceneManager.LoadSceneAsync("game");
            loading.SetActive(true);
        }
        else
        {
            // Racing mode, or no saved "gametype", fades the overlay in over 0.1 seconds and
            // switches panels at 0.2, once it is fully opaque.
            BlackScreen.SetActive(true);
            LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.1f);

            PlayerPrefs.SetInt("SV", vehicalNumber);
            Invoke("showNext", 0.2f);
        }
    }
    public void OnClickUnLock()
    {
        // Equal coins are enough; with 700 coins and VP[3] at 500 the buy leaves 200, saves it as
        // "PlayerCoin" and sets "V3L" to 1.
        if (playercoins >= VP[vehicalNumber])
        {
            playercoins = playercoins - VP[vehicalNumber];
            // Same key format the arrow handlers read, so the vehicle stays unlocked when the
            // carousel comes back to it.
            string s = "V" + vehicalNumber + "L";

            PlayerPrefs.SetInt(s, 1);
            PlayerPrefs.SetInt("PlayerCoin", playercoins);
            PLayerCoins.text = playercoins.ToString();

            // Switches the shown vehicle from the buy layout to the play layout at once, without
            // waiting for an arrow press.
            Lock.SetActive(false);
            Unlocked.SetActive(false);
            BuyBtn.SetActive(false);
            PlayBtn.SetActive(true);
        }
        else
        {
            // Short of coins nothing is spent or saved; the message stays until OnClickInClose
            // hides it.
            INSUFFIECIENT.SetActive(true);
        }
    }
    /// <summary>
    /// Called by name from OnClickPlay once the overlay is opaque; it moves forward to Next and
    /// hides this panel and Back.
    /// </summary>
    public void showNext()
    {
        Next.SetActive(true);
        current.SetActive(false);
        Back.SetActive(false);
    }
    public void OnClickInClose()
    {
        INSUFFIECIENT.SetActive(false);
    }
    public void LeftClick()
    {

    }
    public void OnClickLeft()
    {
        // At vehicle 0 the left arrow does nothing, so the carousel does not wrap; a cursor above
        // 7 also falls through every branch.
        if (vehicalNumber == 0)
        {
        }

        else if (vehicalNumber == 1)
        {
            // Each branch repeats the same steps with its own index: hide the current vehicle,
            // step down one, show the new one and print its price.
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            // The flag is read for the vehicle just shown, here "V0L"; a missing key reads 0, so a
            // vehicle never bought shows as locked.
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                // Locked layout: the Unlocked and Lock objects, the price text, BuyImage and
                // BuyBtn show and PlayBtn hides; the else branch reverses every one of them.
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 2)
        {
            // From 2 the cursor moves to 1, printing VP[1] and reading "V1L" to pick the layout.
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }

        else if (vehicalNumber == 3)
        {
            // From 3 to 2: Vehicels[3] hides, Vehicels[2] shows, and "V2L" decides between buy and
            // play.
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 4)
        {
            // From 4 to 3, printing VP[3] and reading "V3L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 5)
        {
            // From 5 to 4, printing VP[4] and reading "V4L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }

        else if (vehicalNumber == 6)
        {
            // From 6 to 5, printing VP[5] and reading "V5L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 7)
        {
            // From 7, the highest index either arrow handles, down to 6, printing VP[6] and
            // reading "V6L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber--;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
    }

    public void OnClickRight()
    {
        // The right arrow only acts on 0 to 6, so 7 is the last vehicle and any higher cursor is
        // ignored.
        if (vehicalNumber == 0)
        {
            // From 0 to 1: hide Vehicels[0], show Vehicels[1], print VP[1], then "V1L" picks the
            // buy or play layout exactly as in OnClickLeft.
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            // Locked layout when "V1L" is missing or 0, unlocked layout otherwise; every branch
            // below does the same for its own index.
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }

        else if (vehicalNumber == 1)
        {
            // From 1 to 2, printing VP[2] and reading "V2L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 2)
        {
            // From 2 to 3, printing VP[3] and reading "V3L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 3)
        {
            // From 3 to 4, printing VP[4] and reading "V4L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 4)
        {
            // From 4 to 5, printing VP[5] and reading "V5L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (vehicalNumber == 5)
        {
            // From 5 to 6, printing VP[6] and reading "V6L".
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }

        else if (vehicalNumber == 6)
        {
            // From 6 to 7, the last vehicle, reading VP[7] and "V7L"; after this the right arrow
            // has no branch to run.
            Vehicels[vehicalNumber].SetActive(false);
            vehicalNumber++;
            Vehicels[vehicalNumber].SetActive(true);
            PriceText.text = VP[vehicalNumber].ToString();
            string s = "V" + vehicalNumber + "L";
            if (PlayerPrefs.GetInt(s) == 0)
            {
                Unlocked.SetActive(true);
                Lock.SetActive(true);
                PriceText.enabled = true;
                BuyImage.SetActive(true);
                BuyBtn.SetActive(true);
                PlayBtn.SetActive(false);
            }
            else
            {
                Unlocked.SetActive(false);
                Lock.SetActive(false);
                PriceText.enabled = false;
                BuyImage.SetActive(false);
                PlayBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
    }

    public void OnClickBack()
    {
        // Fades the overlay in over 0.1 seconds so the panel switch at 0.2 happens behind a fully
        // opaque screen.
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.1f);
        // Invoke is case-sensitive, so this runs ShowNext, which returns to Back, rather than
        // showNext.
        Invoke("ShowNext", 0.2f);
    }
    public void ShowNext()
    {
        // Backward switch: Next and this panel hide and Back shows, the mirror of showNext.
        Next.SetActive(false);
        current.SetActive(false);
        Back.SetActive(true);
    }
}
