/*
 * Runs one level of play from the level number saved in PlayerPrefs under "level". Start builds
 * the level from the Levels prefab at that index, moves the player to the spawn point, sets the
 * cash reward and objective text, starts the music, and on levels 0 and 1 queues timed dialogue.
 * As zombies die, other scripts call zombiekillfun and Headshotcount; once the kill count equals
 * spawneron's total, LevelClear saves progress and cash and shows the complete panel. Failure
 * freezes Time.timeScale at 0, and reviveReward or Okbtn set it back to 1.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Controller : MonoBehaviour
{
    /// <summary>
    /// Set in Start rather than Awake, so other scripts can reach it only after this component's
    /// Start has run.
    /// </summary>
    public static Game_Controller instance;
    /// <summary>
    /// Indexed directly by the saved level number, so it needs an entry for every level that can be
    /// saved (0 to 14 in Start's switch).
    /// </summary>
    public GameObject[] Levels;
    public GameObject TPS_BTN, FPS_BTN,GrenadeAmmo;
    public Text TotalKill, HeadShot, credit;
    public GameObject LevelComplete;
    public GameObject LevelFailed;
    public Transform Playerobj;
    private Transform Playerpos;
    /// <summary>
    /// Both counters only ever go up within a scene and are shown on the complete panel; zombiekill
    /// also decides when the level is won.
    /// </summary>
    public int zombiekill = 0, headshot = 0;
    public GameObject joystick;
    public GameObject runBtn;
    public GameObject skip;
    [HideInInspector]
    public int pickedObject_Count = 0;
    [HideInInspector]
    public bool ZombieMovetoCivilian = false, ZombieDirectionChanged = false;
    [HideInInspector]
    public bool level11_OK = false, level14_OK=false;
    [Tooltip("IsWalking used for Civilian walking or not")]
    [HideInInspector]
    public bool IsWalking=false;
    [HideInInspector]
    public bool isBossZombie = false;
    [HideInInspector]
    public GameObject hideHealthKit;

    [HideInInspector]
    public AudioSource gamplaySound;
    [Header("User Instruction Panel Array")]
    public GameObject[] _userHelpPanel;
    public Text Instruction_text;
    
    public GameObject flashLight;
    /// <summary>
    /// Reward for this level, set by Start's switch and added to the saved "TotalCash" in
    /// LevelClear. It stays 0 for a level number the switch doesn't cover.
    /// </summary>
    private int cash = 0;
    public AudioClip BGMusic;
    public AudioClip SironMusic;
    public AudioClip WarBG;
    /// <summary>
    /// Copy of the saved level number taken in Start; Okbtn uses it to choose which help panels to
    /// close.
    /// </summary>
    int index = 0;
    public GameObject nextbtn;
    [Header("Show Only When Level 1 Completed.")]
    public GameObject level1Complete;

    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {
        AdController.Instance.HideBanner();
        isBossZombie = false;
        instance = this;
        gamplaySound = GetComponent<AudioSource>();
        // The grenade weapon starts every level with no ammo.
        GrenadeAmmo.GetComponent<WeaponBehavior>().ammo = 0;
        // The level is built before the tag lookup below, so a spawn point that comes with the
        // level prefab can be found. If no active object has the tag, the lookup returns null, and
        // reading .transform throws, which ends Start at that point.
        Instantiate(Levels[PlayerPrefs.GetInt("level")]);
        Playerpos = GameObject.FindGameObjectWithTag("SpwanPoint").transform;

        level11_OK = false;
        level14_OK = false;
        // Each level's own help panel sits at its index in _userHelpPanel; Okbtn closes it.
        index = PlayerPrefs.GetInt("level");
        
        Instruction_text.text = string.Empty;
        // Keeps the device screen from dimming or sleeping while the level runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // A "Music" value of 0 means music is on; the volume comes from the saved "Slider1" value.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            gamplaySound.clip = BGMusic;
            gamplaySound.Play();
            gamplaySound.volume = PlayerPrefs.GetFloat("Slider1");
        }
        else
        {
            gamplaySound.Stop();
        }

        // Each case sets that level's reward and objective and moves Playerobj onto the spawn
        // point. A level number outside 0 to 14 matches no case, so the player stays where the
        // scene placed it and cash stays 0.
        switch (PlayerPrefs.GetInt("level"))
        {
            case 0:
                cash = 100;
                Instruction_text.text = "Objective: Go and Kill the Zombies.";
                Playerobj.transform.position = Playerpos.transform.position;
                pickedObject_Count = 0;
                // The dialogue lines follow the objective, each once the one before is typed out.
                Invoke("delaylevel1Comming", 6f);
                Invoke("delayPistal_level1", 8.5f);
                break;
            case 1:
                Playerobj.transform.position = Playerpos.transform.position;
                cash = 400;
                // Each line starts once the one before is typed out (0.1 s a character).
                Invoke("level2_1", 1f);
                Invoke("level2_2", 5.5f);
                Invoke("level2_3", 10.5f);
                Invoke("level2_4", 25.5f);
                Invoke("level2_5", 31.5f);
                // Last line of the level 1 dialogue, at 45.5 s; it turns the controls back on and
                // opens the door 2 s later, at about 47.5 s.
                Invoke("level2_6", 45.5f);
                break;
            case 2:
                Instruction_text.text = "Objective: Go to Upper Floor and save the Civilians";
                Playerobj.transform.position = Playerpos.transform.position;
                cash = 600;
                break;
            case 3:
                cash = 1000;
                Playerobj.transform.position = Playerpos.transform.position;
                Instruction_text.text = "Objective: Go and Find the Machine Gun";
                // Resets this saved flag each time level 3 starts, so its value from an earlier
                // play isn't carried over.
                PlayerPrefs.SetInt("MachinePickip", 0);
                break;
            case 4:
                Instruction_text.text = "Objective: Go and kill the wave of Zombie.";
                Playerobj.transform.position = Playerpos.transform.position;
                cash = 1500;
                break;
            case 5:
                cash = 1000;
                Instruction_text.text = "Objective: You've just few bullets for Pistol. Go to upper Floor and pick up the bullets.";
                // Reaches the weapon by child position 3 under the pivot, so the order of the
                // pivot's children decides which weapon gets the 10-round cap and 2 bullets.
                GameObject.Find("Weapon Pivot V Bob").transform.GetChild(3).GetComponent<WeaponBehavior>().maxAmmo = 10;
                GameObject.Find("Weapon Pivot V Bob").transform.GetChild(3).GetComponent<WeaponBehavior>().bulletsLeft = 2;
                Playerobj.transform.position = Playerpos.transform.position;
                break;
            case 6:
                Instruction_text.text = "Objective: Go the Basement and Using Gernade Kill Heavy Wave of Zombies .";
                cash = 2300;
                Playerobj.transform.position = Playerpos.transform.position;
                break;
            case 7:
                Instruction_text.text = "Objective: Go and kill the zombies.";
                cash = 2500;
                Playerobj.transform.position = Playerpos.transform.position;
                break;
            case 8:
                Instruction_text.text = "Objective: Now go and save the Nurse. Drop her at destination point";
                Playerobj.transform.position = Playerpos.transform.position;
                IsWalking = false;
                cash = 2800;
                break;
            case 9:
                Instruction_text.text = "Objective:Go and kill the Zombies.";
                cash = 3000;
                Playerobj.transform.position = Playerpos.transform.position;
                break;
            case 10:
                Instruction_text.text = "Objective: Some Zombies are Attacking on Girl on this floor Save the girl.";
                cash = 3200;
                // The door's BoxCollider is turned off for this level only.
                GameObject.Find("Vertical_Doors_Kit1").GetComponent<BoxCollider>().enabled = false;
                Playerobj.transform.position = Playerpos.transform.position;
                IsWalking = false;
                break;
            case 11:
                Instruction_text.text = "Objective: There is heavy wave of 45 zombies. Now go and shoot out the sci fi drums.";
                cash = 3500;
                Playerobj.transform.position = Playerpos.transform.position;
                break;
            case 12:
                Instruction_text.text = "Objective: Go and Open the Door, Shoot on sci fi drums to kill the heavy wave of Zombies.";
                cash = 3500;
                Playerobj.transform.position = Playerpos.transform.position;
                break;
            case 13:
                Instruction_text.text = "Objective: Go to Top Upper Floor and Kill the Zombies.";
                cash = 3800;
                Playerobj.transform.position = Playerpos.transform.position;
                IsWalking = false;
                break;
            case 14:
                Instruction_text.text = "Objective: Go to Upper Floor Open the door and Kill the Zombies.";
                cash = 4000;
                Playerobj.transform.position = Playerpos.transform.position;
                // The next-level button is turned off on the last level handled here.
                nextbtn.GetComponent<Button>().interactable = false;
                break;
        }

    }
    public void throwGrenade()
    {
        CF2Input.GetButton("Throw Grenade");
    }

    /// <summary>
    /// Swaps which of the two camera buttons is visible and sets the main camera's third-person
    /// flag; CameraFPS does the reverse.
    /// </summary>
    public void CameraTPS()
    {
        TPS_BTN.SetActive(false);
        FPS_BTN.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<CameraControl>().thirdPersonActive = true;
    }
    public void CameraFPS()
    {
        TPS_BTN.SetActive(true);
        FPS_BTN.SetActive(false);
        GameObject.FindWithTag("MainCamera").GetComponent<CameraControl>().thirdPersonActive = false;
    }
    /// <summary>
    /// Progress moves on only when the level just cleared is the highest one unlocked, so replaying
    /// an earlier level unlocks nothing. Example: level 3 with UnlockLevel 3 makes UnlockLevel 4.
    /// Once UnlockLevel reaches 15, it stops rising.
    /// </summary>
    public void LevelClear()
    {
        if (PlayerPrefs.GetInt("level") == PlayerPrefs.GetInt("UnlockLevel"))
        {
            if (PlayerPrefs.GetInt("level") == 14)
            {
                nextbtn.GetComponent<Button>().interactable = false;
            }
            if (PlayerPrefs.GetInt("UnlockLevel") < 15)
            {
                PlayerPrefs.SetInt("UnlockLevel", PlayerPrefs.GetInt("UnlockLevel") + 1);
            }
        }
        // Saves the per-level "Container" value before the complete panel appears.
        levelSetting(PlayerPrefs.GetInt("level"));
        AdController.Instance.ShowSequence(2);
        Instruction_text.text = string.Empty;
        LevelComplete.SetActive(true);
        gamplaySound.Stop();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "complete");
        // Level 0 always shows 5 kills instead of the live counter.
        if (PlayerPrefs.GetInt("level") == 0)
        {
            TotalKill.text = 5.ToString();
        }
        else
        {
            TotalKill.text = zombiekill.ToString();
        }

        HeadShot.text = headshot.ToString();
        credit.text = cash.ToString();
        // The reward is added on every clear, replays included.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + cash);

    }
    /// <summary>
    /// Setting timeScale to 0 also halts pending Invoke calls, since they run on scaled time, so
    /// queued dialogue and delays wait until time resumes.
    /// </summary>
    public void LevelFailedFun()
    {
        gamplaySound.Stop();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "failed");
        Instruction_text.text = string.Empty;
        LevelFailed.SetActive(true);
        if (LevelFailed.activeSelf)
            Time.timeScale = 0;
    }
    /// <summary>
    /// Same as LevelFailedFun, except the failure sound plays only when music is on.
    /// </summary>
    void failddelay()
    {
        gamplaySound.Stop();
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("SoundManager").SendMessage("PlaySound", "failed");
        }
        Instruction_text.text = string.Empty;
        LevelFailed.SetActive(true);
        if (LevelFailed.activeSelf)
            Time.timeScale = 0;
    }
    void Timescale0()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Restores both the health display and the player's hit points to 100, hides the failure panel
    /// and resumes time. Play restarts whichever clip was last assigned, BGMusic or WarBG.
    /// </summary>
    public void reviveReward()
    {
        Time.timeScale = 1;
        GameObject.Find("Health Text").GetComponent<HealthText>().healthGui = 100;
        GameObject.FindWithTag("Player").GetComponent<FPSPlayer>().hitPoints = 100;
        LevelFailed.SetActive(false);
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            gamplaySound.Play();
        }
        else
        {
            gamplaySound.Stop();
        }


    }
    public void Headshotcount()
    {
        headshot = headshot + 1;
    }
    /// <summary>
    /// The win test uses equality, so LevelClear is scheduled only on the kill that makes the count
    /// equal spawneron's total, 1.5 s later. The level 1 boss check is a separate if. The remaining
    /// objective updates form one else-if chain keyed on level and an exact kill count, e.g. level
    /// 4 changes the objective on the 3rd kill.
    /// </summary>
    public void zombiekillfun()
    {
        zombiekill = zombiekill + 1;
        if (zombiekill == spawneron.instance.TotalKillingZombie)
        {
            Invoke("LevelClear", 1.5f);
        }
        if (PlayerPrefs.GetInt("level") == 1 && zombiekill == 15)
        {
            // The boss flag is set 2 s after the 15th kill on level 1, while the new objective is
            // shown at once.
            Invoke("BossCommingDelay", 2f);
            Instruction_text.text = "Kill the Boss Zombie to Complete the mission.";
            UITextTypeWriter.instance.delay();
        }
        if (PlayerPrefs.GetInt("level") == 9 && zombiekill == 15)
        {
            Instruction_text.text = "Objective: Now Go to Upper Floor and Open the Door and Kill the another wave of zombies";
            UITextTypeWriter.instance.delay();
        }
        else if (PlayerPrefs.GetInt("level") == 4 && zombiekill == 3)
        {
            Instruction_text.text = "Objective: Go to Below Floor and Kill the Heavy Wave of Zombies.";
            UITextTypeWriter.instance.delay();
        }
        else if (PlayerPrefs.GetInt("level") == 7 && zombiekill == 10)
        {
            instance.Instruction_text.text = "Objective: Now Go to Upper Floor and  kill the Zombies.";
            UITextTypeWriter.instance.delay();
        }
        else if (PlayerPrefs.GetInt("level") == 14 && zombiekill == 26)
        {
            instance.Instruction_text.text = "Objective: Now Go to Basement and  kill the Whole Wave of Zombies.";
            UITextTypeWriter.instance.delay();
        }

    }

    /// <summary>
    /// Moves both the saved level and the unlock counter forward by one, then reloads the scene, so
    /// Start runs again for the next level.
    /// </summary>
    void DelayFirstLevel()
    {
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
        PlayerPrefs.SetInt("UnlockLevel", PlayerPrefs.GetInt("UnlockLevel") + 1);
        SceneManager.LoadScene("SCI-FI-LIghts-Bake");
    }

    void delaylevel1Comming()
    {
        Instruction_text.text = "WHAT are coming?";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "whoComming");
    }
    void delayPistal_level1()
    {
        Instruction_text.text = "There should be a better weapon near you find it";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "FineWeapon");

    }
    /// <summary>
    /// Closes the current level's help panel and resumes time. Levels 2, 4, 6, 8, 10 and 13 use two
    /// panels, so level 4 closes panels 4 and 5. Level 3 also closes panel 17.
    /// </summary>
    public void Okbtn()
    {
        _userHelpPanel[index].SetActive(false);
        if (PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") == 4 ||
            PlayerPrefs.GetInt("level") == 6 || PlayerPrefs.GetInt("level") == 8 ||
            PlayerPrefs.GetInt("level") == 10 ||
            PlayerPrefs.GetInt("level") == 13)
        {
            _userHelpPanel[index + 1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("level") == 3)
        {

            _userHelpPanel[17].SetActive(false);
        }

        Time.timeScale = 1;
    }


    /// <summary>
    /// Reached only by the 2 s Invoke from zombiekillfun on level 1; other scripts read the flag.
    /// </summary>
    void BossCommingDelay()
    {
        isBossZombie = true;
    }
    /// <summary>
    /// Opens the level 1 door by setting the Animator's "updoor" integer to 1 and playing the
    /// door's sound. With music on, it switches the background track to WarBG.
    /// </summary>
    void AutometicallyDoorOPenDelay()
    {
        if (PlayerPrefs.GetInt("level") == 1)
        {
            GameObject.Find("Big_Door_close (9)").GetComponent<Animator>().SetInteger("updoor", 1);
            GameObject.Find("Big_Door_close (9)").GetComponent<AudioSource>().Play();
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                gamplaySound.clip = WarBG;
                gamplaySound.Play();
            }
        }
    }
    /// <summary>
    /// Skips the intro dialogue on levels 0 and 1. CancelInvoke stops every pending Invoke on this
    /// component, including queued dialogue lines, and the line being typed stops, before the
    /// controls are turned back on.
    /// </summary>
    public void SkipCommunicationBtn()
    {
        if (PlayerPrefs.GetInt("level") == 0)
        {
            Instruction_text.text = string.Empty;
            CancelInvoke();
            UITextTypeWriter.instance.StopAllCoroutines();
            joystick.SetActive(true);
            runBtn.SetActive(true);
            // This Invoke comes after CancelInvoke, so it survives the cancel and puts up the
            // short objective 2.5 s later.
            Invoke("TextClearDelay", 2.5f);
            skip.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("level") == 1)
        {
            // The skip opens the door directly, because CancelInvoke below also drops the
            // door-opening Invoke that level2_6 would have queued. Unlike that method, it leaves
            // the music clip unchanged.
            GameObject.Find("Big_Door_close (9)").GetComponent<Animator>().SetInteger("updoor", 1);
            GameObject.Find("Big_Door_close (9)").GetComponent<AudioSource>().Play();
            CancelInvoke();
            // Stops the typewriter's running coroutine, so the line being typed ends here.
            UITextTypeWriter.instance.StopAllCoroutines();
            Invoke("TextClearDelay", 2.5f);
            skip.SetActive(false);
            joystick.SetActive(true);
            runBtn.SetActive(true);
        }

    }
    /// <summary>
    /// Sets the text directly, without the typewriter, and only for levels 0 and 1, the levels
    /// whose dialogue can be skipped.
    /// </summary>
    void TextClearDelay()
    {
        if (PlayerPrefs.GetInt("level") == 0)
        {
            Instruction_text.text = "Find Sci-fi Hammer.";
        }
        else if (PlayerPrefs.GetInt("level") == 1)
        {
            Instruction_text.text = "Go and Kill the Wave of Zombies.";
        }

    }
    /// <summary>
    /// The six level2_ methods each set one dialogue line, pass it to the typewriter and play the
    /// matching voice clip by name through SoundManager.
    /// </summary>
    void level2_1()
    {
        Instruction_text.text = "I am glad you are still alive Agent.";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "Glad");
    }
    void level2_2()
    {
        Instruction_text.text = "Yeah right, How do I get out of this place.";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "Right");
    }
    void level2_3()
    {
        Instruction_text.text = "You are our only asset left alive in the facility, you need to extract the hard drive from the main frame, I can guide you for the extraction.";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "Survived");
    }
    void level2_4()
    {
        Instruction_text.text = "I don’t care about your hard drive, Im getting out.";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "Care");
    }

    void level2_5()
    {
        Instruction_text.text = "The only way out is to get the hard drive, there are zombies headed your way I think they will convince you to do what I am saying.";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "Hardrive");
    }
    void level2_6()
    {
        Instruction_text.text = "I didn’t sign up for this";
        UITextTypeWriter.instance.delay();
        GameObject.Find("SoundManager").SendMessage("PlaySound", "Said");
        joystick.SetActive(true);
        runBtn.SetActive(true);
        Invoke("AutometicallyDoorOPenDelay", 2f);
        skip.SetActive(false);
    }
    /// <summary>
    /// Stores one float under "Container" for the level just cleared. Levels 0 to 2 share one
    /// value, as do 13 and 14. Any other level number leaves the saved value unchanged.
    /// </summary>
    private void levelSetting(int level)
    {
        switch (level)
        {
            case 0:
                PlayerPrefs.SetFloat("Container", 2634.906f);
                break;
            case 1:
                PlayerPrefs.SetFloat("Container", 2634.906f);
                break;
            case 2:
                PlayerPrefs.SetFloat("Container", 2634.906f);
                break;
            case 3:
                PlayerPrefs.SetFloat("Container", 1801.144f);
                break;
            case 4:
                PlayerPrefs.SetFloat("Container", 1483.604f);
                break;
            case 5:
                PlayerPrefs.SetFloat("Container", 893.2179f);
                break;
            case 6:
                PlayerPrefs.SetFloat("Container", 451.9108f);
                break;
            case 7:
                PlayerPrefs.SetFloat("Container", 110.3996f);
                break;
            case 8:
                PlayerPrefs.SetFloat("Container", -448.4734f);
                break;
            case 9:
                PlayerPrefs.SetFloat("Container", -815.6729f);
                break;
            case 10:
                PlayerPrefs.SetFloat("Container", -1404.88f);
                break;
            case 11:
                PlayerPrefs.SetFloat("Container", -1859.021f);
                break;
            case 12:
                PlayerPrefs.SetFloat("Container", -2656.502f);
                break;
            case 13:
                PlayerPrefs.SetFloat("Container", -2518.0f);
                break;
            case 14:
                PlayerPrefs.SetFloat("Container", -2518.0f);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    
}
