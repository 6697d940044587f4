/*
 * Drives the main menu: it seeds default save values in PlayerPrefs, shows which of 15 levels are
 * open, switches panels by UI button name, and runs a gun store where left and right arrows step
 * through gun sprites. PlayerPrefs holds the state the methods share: TotalCash, UnlockLevel,
 * UnlockWeaponNo plus a gun number, Sound, Music and the two slider values. Store browsing tracks
 * a position in newGunsSprites and a gun number parsed from that sprite's name, and each owned gun
 * browsed to becomes finalSelectedGun. Picking a level saves its index and loads the GamePlay
 * scene asynchronously.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{

    public GameObject SettingPanel;
    public GameObject ExitPanel;
    public GameObject levelPanel;
    public GameObject loading;
    public Text LoadingText;

    public GameObject StorePanel;

    /// <summary>
    /// Parallel arrays with one entry per level index from 0 to 14. activateUnloackLevels reads
    /// both at each of those indices, so each array needs at least 15 entries.
    /// </summary>
    public GameObject[] allSelectedButton;
    public GameObject[] allLockedButton;

    public GameObject[] GunProperties;

    public GameObject[] gunsButtons;
    public GameObject[] AllGuns;
    /// <summary>
    /// Indexed by gun number, the integer parsed from a sprite's name, not by position in
    /// newGunsSprites. It needs an entry at every number used as a sprite name.
    /// </summary>
    public int[] prices;

    /// <summary>
    /// Gun number of the gun currently shown in the store. buyButtonClick reads it to pick the
    /// price and the unlock key.
    /// </summary>
    public int selectedgun;
    /// <summary>
    /// Gun number of the last owned gun browsed to. It is static, so it keeps its value after
    /// LoadSceneAsync replaces this scene.
    /// </summary>
    public static int finalSelectedGun;

    public GameObject lockIcon;
    public GameObject EquipedImage;
    public GameObject buyBtn;
    public GameObject priceImage;

    public Text gunsPriceText;
    public Text cashText;

    public GameObject musicBg;
    public GameObject buttonClickSound;
    public GameObject[] soundButtons;
    public GameObject[] musicButtons;

    public Text notCashavailable;

    public static int selectedlevel;

    /// <summary>
    /// Position in newGunsSprites of the shown gun. It starts at 0, and each arrow button is hidden
    /// at its end of the array, so the position stays in range.
    /// </summary>
    private int gunsSpriteCount;
    /// <summary>
    /// Parallel to GunProperties by position. Each object's name must be integer text, because the
    /// arrow handlers parse it with Convert.ToInt32, and a non-numeric name throws FormatException.
    /// </summary>
    public GameObject[] newGunsSprites;

    public GameObject leftButton;
    public GameObject RightBtn;

    public Slider slider1;
    public Slider slider2;

    /// <summary>
    /// Start restores its x from the Container pref and fixes y at 68.
    /// </summary>
    public Transform levelContainer;

    private static Dictionary<string, int> dg;

    /// <summary>
    /// Seeds any missing prefs before anything reads them: 200 starting cash, a saved level-list
    /// position, level progress at 0, Sound and Music at 0 (audible) and both sliders at full
    /// volume.
    /// </summary>
    void Start()
    {
        AdController.Instance.ShowBanner();

        if (PlayerPrefs.HasKey("TotalCash") == false)
        {
            PlayerPrefs.SetInt("TotalCash", 200);
        }

        if (PlayerPrefs.HasKey("Container") == false)
        {
            PlayerPrefs.SetFloat("Container", 2634.904f);

        }

        // Only level is checked, but all three progress keys are written here, so they are only
        // set together on first run.
        if (PlayerPrefs.HasKey("level") == false)
        {
            PlayerPrefs.SetInt("LL", 0);
            PlayerPrefs.SetInt("level", 0);
            PlayerPrefs.SetInt("UnlockLevel", 0);
        }

        levelContainer.localPosition = new Vector3(PlayerPrefs.GetFloat("Container"), 68f, 0);

        selectedgun = 0;
        // Both are reset each time the menu opens, so the equipped gun falls back to number 0
        // until an owned gun is browsed to.
        finalSelectedGun = selectedgun;

        activateUnloackLevels();

        // Forces normal time speed in case the scale arrives at another value, such as 0.
        Time.timeScale = 1;

        if (PlayerPrefs.HasKey("Sound") == false)
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        if (PlayerPrefs.HasKey("Music") == false)
        {
            PlayerPrefs.SetInt("Music", 0);
        }

        if (PlayerPrefs.HasKey("Slider1") == false)
        {
            PlayerPrefs.SetFloat("Slider1", 1);
        }
        slider1.value = PlayerPrefs.GetFloat("Slider1");

        if (PlayerPrefs.HasKey("Slider2") == false)
        {
            PlayerPrefs.SetFloat("Slider2", 1);
        }
        slider2.value = PlayerPrefs.GetFloat("Slider2");

        // Browsing starts at position 0, so there is nothing to the left.
        leftButton.SetActive(false);
        // This runs after the Sound and Music defaults exist, so the mute flags match the saved
        // values.
        soundSystem();

        cashText.text = PlayerPrefs.GetInt("TotalCash").ToString();

        // This is written on every start, so the gun with number 2 always counts as owned in the
        // store.
        PlayerPrefs.SetInt("UnlockWeaponNo2" , 1);

        // Stops the device screen from dimming or sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    /// <summary>
    /// Applies the saved Sound and Music prefs to the two sources: 0 leaves a source audible, and
    /// any other value mutes it.
    /// </summary>
    void soundSystem()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            buttonClickSound.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            buttonClickSound.GetComponent<AudioSource>().mute = true;
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicBg.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            musicBg.GetComponent<AudioSource>().mute = true;
        }
    }

    void playButtonClickSound()
    {
        buttonClickSound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Every frame the sliders drive both volumes and are saved. Music and Sound become 1 (muted)
    /// when their volume is 0 or less, and 0 when it is above and their source is not muted, so a
    /// slider at zero mutes, and a mute set by the music or sound button stays saved.
    /// </summary>
    private void Update()
    {
        musicBg.GetComponent<AudioSource>().volume = slider1.value;
        buttonClickSound.GetComponent<AudioSource>().volume = slider2.value;

        PlayerPrefs.SetFloat("Slider1", slider1.value);
        PlayerPrefs.SetFloat("Slider2", slider2.value);

        if (musicBg.GetComponent<AudioSource>().volume <= 0)
        {
            PlayerPrefs.SetInt("Music" , 1);
        }
        else if (musicBg.GetComponent<AudioSource>().mute == false)
        {
            PlayerPrefs.SetInt("Music" , 0);
        }
        if (buttonClickSound.GetComponent<AudioSource>().volume <= 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        else if (buttonClickSound.GetComponent<AudioSource>().mute == false)
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
    }

    /// <summary>
    /// Opens every level whose index is at most the UnlockLevel pref and marks the rest locked.
    /// Example: with UnlockLevel 3, the selected buttons for levels 0 to 3 are activated. Levels 4
    /// to 14 keep their button objects but have their Button component disabled and show the lock
    /// overlay.
    /// </summary>
    public void activateUnloackLevels()
    {
        int unlock = PlayerPrefs.GetInt("UnlockLevel");
        Debug.Log("Unlock==" + PlayerPrefs.GetInt("UnlockLevel"));

        // The bound is fixed at 15 rather than taken from the arrays' lengths.
        for (int i = 0; i < 15; i++)
        {

            if (i <= unlock)
            {
                allSelectedButton[i].SetActive(true);

            }
            else
            {
                allSelectedButton[i].GetComponent<Button>().enabled = false;
                allLockedButton[i].SetActive(true);
            }
        }
    }

    void updateText()
    {
        cashText.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }

    /// <summary>
    /// A level button calls this with a level index. It saves that index under level, shows the
    /// loading panel, hides the banner and the level panel, mutes the music, then starts loading
    /// GamePlay without blocking the frame.
    /// </summary>
    public void SetActiveLevelNumberPref(int levelNumber)
    {

        AdController.Instance.ShowSequence(1);

        PlayerPrefs.SetInt("level", levelNumber);

        AdController.Instance.HideBanner();
        loading.SetActive(true);
        levelPanel.SetActive(false);
        musicBg.GetComponent<AudioSource>().mute = true;
        SceneManager.LoadSceneAsync("GamePlay");
    }

    public void buyButtonClick()
    {
        int totalCash = PlayerPrefs.GetInt("TotalCash");
        // selectedgun is the numeric name of the shown gun sprite; prices is indexed by it here
        // as in the browse handlers, so the price charged is the price shown.
        if (prices[selectedgun] <= totalCash)
        {
            // Example: a price of 500 with 700 cash leaves 200 saved. The gun is then stored as
            // owned under UnlockWeaponNo plus its number, which is the key the arrow handlers
            // check.
            totalCash -= prices[selectedgun];
            PlayerPrefs.SetInt("TotalCash", totalCash);
            PlayerPrefs.SetInt("UnlockWeaponNo" + selectedgun, 1);
            Debug.Log("Select Gun= " + PlayerPrefs.GetInt("UnlockWeaponNo"));
            lockIcon.SetActive(false);
            buyBtn.SetActive(false);
            EquipedImage.SetActive(true);
            updateText();
        }
        else
        {
            notCashavailable.gameObject.SetActive(true);
            // NotCash is invoked by name after 1.5 seconds, so renaming that method silently stops
            // the message from hiding.
            Invoke("NotCash", 1.5f);
            Debug.Log("Not Cash");
        }
    }

    public void LevelBack()
    {
        levelPanel.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the name string each UI button passes, and a name with no matching case does
    /// nothing. Most cases play the click sound only while the Sound pref is 0.
    /// </summary>
    public void MainMenuButtonClick(string B_Name)
    {

        switch (B_Name)
        {

            case "Play":
                AdController.Instance.ShowSequence(0);
                levelPanel.SetActive(true);
                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            case "Setting":
                AdController.Instance.ShowSequence(1);
                SettingPanel.SetActive(true);
                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            case "Exit":
                AdController.Instance.ShowSequence(2);
                ExitPanel.SetActive(true);

                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            case "ExitYes":
                Application.Quit();
                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            case "ExitNo":
                ExitPanel.SetActive(false);
                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            case "MoreGame":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
                break;

            case "Rateus":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.app");
                break;

            case "Store":
                AdController.Instance.ShowSequence(0);
                AdController.Instance.HideBanner();

                StorePanel.SetActive(true);

                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            case "StoreNext":
                StorePanel.SetActive(false);
                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }

                // StoreNext goes straight from the store to level selection.
                levelPanel.SetActive(true);
                break;

            case "StoreBack":
                AdController.Instance.ShowBanner();
                StorePanel.SetActive(false);

                if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    buttonClickSound.GetComponent<AudioSource>().Play();
                }
                break;

            // The on button stores Music as 1, which soundSystem treats as muted. Update keeps
            // that value while the source stays muted.
            case "musicon":
                PlayerPrefs.SetInt("Music", 1);
                musicBg.GetComponent<AudioSource>().mute = true;
                break;

            case "musicoff":
                PlayerPrefs.SetInt("Music", 0);
                musicBg.GetComponent<AudioSource>().mute = false;
                // The click plays through the click source, so it is only heard if that source is
                // not muted.
                buttonClickSound.GetComponent<AudioSource>().Play();
                break;

            case "soundon":
                // As with music, the on button saves 1 and mutes the click source.
                PlayerPrefs.SetInt("Sound", 1);
                buttonClickSound.GetComponent<AudioSource>().mute = true;
                break;

            case "soundoff":
                PlayerPrefs.SetInt("Sound", 0);
                buttonClickSound.GetComponent<AudioSource>().mute = false;
                buttonClickSound.GetComponent<AudioSource>().Play();
                break;

            case "SettingBack":
                SettingPanel.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Steps one gun to the right. It advances the position, reads the gun number from that
    /// sprite's name and updates the buy, lock, equipped and price widgets, then shows only the new
    /// sprite and its properties panel.
    /// </summary>
    public void RightBtnClick()
    {

        leftButton.SetActive(true);
        gunsSpriteCount++;
        selectedgun = Convert.ToInt32(newGunsSprites[gunsSpriteCount].name);

        // Positions 1 to 4 share one rule. An owned gun, stored as 1 under UnlockWeaponNo plus its
        // number, is equipped and shows no price; otherwise its price, buy button and lock are
        // shown. Positions above 4 match no case and leave these widgets unchanged.
        switch (gunsSpriteCount)
        {
            case 1:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;


                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;

            case 2:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;

            case 3:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;

            case 4:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;
        }

        // Hides every sprite and properties panel by position, so GunProperties must be at least
        // as long as newGunsSprites.
        for (int i = 0; i < newGunsSprites.Length; i++)
        {
            newGunsSprites[i].SetActive(false);
            GunProperties[i].SetActive(false);
        }

        // True only at the last position. Example: with 5 sprites, position 4 exceeds 3, so the
        // right button is hidden and the position can't pass the end.
        if (gunsSpriteCount > newGunsSprites.Length - 2)
        {
            RightBtn.SetActive(false);

        }

        newGunsSprites[gunsSpriteCount].SetActive(true);
        GunProperties[gunsSpriteCount].SetActive(true);
    }

    /// <summary>
    /// Steps one gun to the left using the same widget rules as RightBtnClick. It shows the right
    /// button again, since a gun now lies to the right.
    /// </summary>
    public void LeftBtnClick()
    {

        gunsSpriteCount--;

        RightBtn.SetActive(true);
        selectedgun = Convert.ToInt32(newGunsSprites[gunsSpriteCount].name);

        switch (gunsSpriteCount)
        {
            // Index 0 hides the lock and equips the starter gun here. The buy button and price are
            // cleared further down, after the sprites are swapped.
            case 0:
                lockIcon.SetActive(false);
                finalSelectedGun = selectedgun;
                break;

            case 1:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;

            case 2:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;

            case 3:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;

            case 4:

                if (PlayerPrefs.GetInt("UnlockWeaponNo" + selectedgun) == 1)
                {
                    buyBtn.SetActive(false);
                    lockIcon.SetActive(false);
                    EquipedImage.SetActive(true);

                    finalSelectedGun = selectedgun;

                    gunsPriceText.text = string.Empty;
                }
                else
                {
                    gunsPriceText.text = prices[selectedgun].ToString();
                    buyBtn.SetActive(true);
                    lockIcon.SetActive(true);
                    EquipedImage.SetActive(false);
                }

                break;
        }

        for (int i = 0; i < newGunsSprites.Length; i++)
        {
            newGunsSprites[i].SetActive(false);
            GunProperties[i].SetActive(false);
        }

        // Position 0 is shown as equipped with no buy button or price, whatever its unlock pref
        // says. Hiding the left button here keeps the position from going below 0.
        if (gunsSpriteCount == 0)
        {
            leftButton.SetActive(false);
            buyBtn.SetActive(false);
            EquipedImage.SetActive(true);
            gunsPriceText.text = string.Empty;
        }

        newGunsSprites[gunsSpriteCount].SetActive(true);
        GunProperties[gunsSpriteCount].SetActive(true);
    }

    /// <summary>
    /// Hides the not-enough-cash message; buyButtonClick reaches it through Invoke.
    /// </summary>
    void NotCash()
    {
        notCashavailable.gameObject.SetActive(false);
    }

}
