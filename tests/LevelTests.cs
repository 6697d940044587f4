/*
 * Drives the GamePlay scene level by level through the shared GameTest helpers. Each test picks a
 * level with StartLevel, which loads Main_Menu and selects the level, then sends messages to
 * Game_Controller, UI_Controller, the zones and SoundManager and checks texts, PlayerPrefs,
 * spawners and audio. Kills are raised one zombiekillfun message at a time. Time passes only in
 * whole frames of 1/30 s, so each wait is chosen to land just before or just after a timed change.
 * Several tests start more than one level in a row, relying on each StartLevel to load the scenes
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Read on every use rather than stored, so after each StartLevel it returns whatever
    /// Game_Controller.instance holds for the newly loaded scene.
    /// </summary>
    static Game_Controller Game => Game_Controller.instance;

    [Fact]
    public void LevelStartPlacesThePlayerTypesTheObjectivePlaysMusicAndEmptiesGrenades()
    {
        // Level index 0 brings up the clone named "Level 1": scene names count from one while the
        // index counts from zero, so index 3 gives "Level 4(Clone)".
        StartLevel(0);
        Assert.True(Shown("Level 1(Clone)"));
        Assert.Equal(GameObject.Find("SpwanPoint").transform.position, GameObject.FindWithTag("Player").transform.position);
        Assert.Equal(0, Get<WeaponBehavior>("Grenade").ammo);
        Assert.True(Get<AudioSource>("Game_Controller").isPlaying);
        Assert.Equal("BGMusic", Get<AudioSource>("Game_Controller").clip.name);
        // The objective is typed at one character every 0.1 s. Its 35 characters take 3.5 s, so
        // after 4 s it is complete.
        Wait(4);
        Assert.Equal("Objective: Go and Kill the Zombies.", TextOf("Instruction_text"));
    }

    [Fact]
    public void LevelStartsSetUpLevels3_5_10And14()
    {
        // Set beforehand so the assert below can show that starting level 3 resets it to 0.
        PlayerPrefs.SetInt("MachinePickip", 1);
        StartLevel(3);
        Assert.Equal(0, PlayerPrefs.GetInt("MachinePickip"));
        // Each StartLevel loads Main_Menu again, so level 5 starts from the menu rather than
        // carrying on from level 3.
        StartLevel(5);
        Assert.Equal(10, Get<WeaponBehavior>("Pistol").maxAmmo);
        Assert.Equal(2, Get<WeaponBehavior>("Pistol").bulletsLeft);
        StartLevel(10);
        Assert.False(Get<BoxCollider>("Vertical_Doors_Kit1").enabled);
        StartLevel(14);
        Assert.False(Game.nextbtn.GetComponent<Button>().interactable);
    }

    [Fact]
    public void KillingTheLevelsTotalClearsItUnlocksTheNextAndPaysTheReward()
    {
        // Four kills, a headshot and a fifth kill make the total of five that clears level 0. Cash
        // rises from the 200 that Main_Menu saves on a first start to 300, which matches the 100
        // credit shown.
        StartLevel(0);
        Kill(4);
        Send("Game_Controller", "Headshotcount");
        Kill(1);
        // The complete panel appears between 1.4 s and 1.6 s after the last kill, and the two
        // waits bracket that moment.
        Wait(1.4f);
        Assert.False(Game.LevelComplete.activeSelf);
        Wait(0.2f);
        Assert.True(Shown("LevelComplete"));
        Assert.Equal("5", TextOf("TotalKill"));
        Assert.Equal("1", TextOf("HeadShot"));
        Assert.Equal("100", TextOf("credit"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCash"));
        Assert.True(Get<AudioSource>("Sound_0_complete").isPlaying);
        Assert.False(Get<AudioSource>("Game_Controller").isPlaying);
    }

    [Fact]
    public void LevelClearUnlocksOnlyFromTheNewestLevelUpTo15AndSavesItsContainer()
    {
        PlayerPrefs.SetInt("level", 0);
        PlayerPrefs.SetInt("UnlockLevel", 5);
        // UnlockLevel is already 5, so clearing level 3 is not clearing the newest level and
        // leaves it at 5. The cash still rises by 1000, from 200 to 1200.
        StartLevel(3);
        Send("Game_Controller", "LevelClear");
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.Equal(1801.144f, PlayerPrefs.GetFloat("Container"));
        Assert.Equal(200 + 1000, PlayerPrefs.GetInt("TotalCash"));
        // With UnlockLevel at 14, clearing level 14 moves it to 15, and the last level's Next
        // button stays disabled.
        PlayerPrefs.SetInt("UnlockLevel", 14);
        StartLevel(14);
        Send("Game_Controller", "LevelClear");
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.True(Shown("LevelComplete"));
        Assert.False(Game.nextbtn.GetComponent<Button>().interactable);
        Assert.Equal(-2518f, PlayerPrefs.GetFloat("Container"));
        // A second clear of level 14 leaves UnlockLevel at 15.
        StartLevel(14);
        Send("Game_Controller", "LevelClear");
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockLevel"));
    }

    [Fact]
    public void ObjectivesChangeAtTheirKillCountsAndTheBossComesOnLevel1()
    {
        // Each tuple holds a level, the kill count that changes its objective and the new text.
        // Level 1 must stay last, because the assert after the loop only holds once its boss
        // objective has come up.
        var changes = new[]
        {
            (4, 3, "Objective: Go to Below Floor and Kill the Heavy Wave of Zombies."),
            (7, 10, "Objective: Now Go to Upper Floor and  kill the Zombies."),
            (9, 15, "Objective: Now Go to Upper Floor and Open the Door and Kill the another wave of zombies"),
            (14, 26, "Objective: Now Go to Basement and  kill the Whole Wave of Zombies."),
            (1, 15, "Kill the Boss Zombie to Complete the mission."),
        };
        foreach (var (level, kills, objective) in changes)
        {
            StartLevel(level);
            // Level 1 gets 50 s so that its opening dialogue is over. The other levels get 8 s, so
            // the text read next is their settled first objective.
            Wait(level == 1 ? 50 : 8);
            string before = TextOf("Instruction_text");
            // One kill short must leave both the objective and the boss flag untouched.
            Kill(kills - 1);
            Assert.Equal(before, TextOf("Instruction_text"));
            Assert.False(Game.isBossZombie);
            Kill(1);
            // This allows time to type the new text at 0.1 s a character, plus a margin. The
            // 45-character boss line, for example, needs 4.5 + 0.2 = 4.7 s.
            Wait(objective.Length * 0.1f + 0.2f);
            Assert.Equal(objective, TextOf("Instruction_text"));
        }
        Assert.True(Game.isBossZombie);
    }

    [Fact]
    public void LevelFailedPausesAndReviveRestoresHealthAndMusic()
    {
        StartLevel(2);
        // Health is zeroed first so that the revive below can be seen to restore it to 100.
        GameObject.FindWithTag("Player").GetComponent<FPSPlayer>().hitPoints = 0;
        Send("Game_Controller", "LevelFailedFun");
        Assert.True(Shown("LevelFailed"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<AudioSource>("Sound_1_failed").isPlaying);
        Assert.False(Get<AudioSource>("Game_Controller").isPlaying);
        Send("Game_Controller", "reviveReward");
        Assert.False(Shown("LevelFailed"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, GameObject.FindWithTag("Player").GetComponent<FPSPlayer>().hitPoints);
        Assert.Equal(100, Get<HealthText>("Health Text").healthGui);
        Assert.True(Get<AudioSource>("Game_Controller").isPlaying);
    }

    [Fact]
    public void OkButtonClosesTheHelpPanelAndUnpauses()
    {
        StartLevel(0);
        Assert.True(Shown("Help 0"));
        // Forced to 0 so that the assert after Okbtn shows it sets timeScale back to 1.
        Time.timeScale = 0;
        Send("Game_Controller", "Okbtn");
        Assert.False(Shown("Help 0"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OkButtonClosesEachLevelsOwnPanelTheSecondOnItsLevelsAndPanel17OnLevel3()
    {
        // Each tuple gives a level, whether Okbtn also closes panel level+1, and whether it also
        // closes panel 17. On level 3, panels 3 and 17 close while panel 4 stays open. On level 5,
        // only panel 5 closes.
        foreach (var (level, second, seventeenth) in new[] { (2, true, false), (3, false, true), (5, false, false) })
        {
            StartLevel(level);
            // Both extra panels are forced open so that closing or keeping each one can be seen.
            Game._userHelpPanel[level + 1].SetActive(true);
            Game._userHelpPanel[17].SetActive(true);
            Send("Game_Controller", "Okbtn");
            Assert.False(Game._userHelpPanel[level].activeSelf);
            Assert.Equal(!second, Game._userHelpPanel[level + 1].activeSelf);
            Assert.Equal(!seventeenth, Game._userHelpPanel[17].activeSelf);
        }
    }

    [Fact]
    public void Level1PlaysItsSixLinesInOrderWithTheirSoundsThenOpensTheDoor()
    {
        string[] lines =
        {
            "I am glad you are still alive Agent.",
            "Yeah right, How do I get out of this place.",
            "You are our only asset left alive in the facility, you need to extract the hard drive from the main frame, I can guide you for the extraction.",
            "I don’t care about your hard drive, Im getting out.",
            "The only way out is to get the hard drive, there are zombies headed your way I think they will convince you to do what I am saying.",
            "I didn’t sign up for this",
        };
        StartLevel(1);
        // Every source whose object name starts with "Sound_" is watched, not just the expected
        // ones, so any stray clip would show up in heard.
        AudioSource[] sounds = Engine.Objects.Select(g => g.GetComponent<AudioSource>()).Where(s => s && s.name.StartsWith("Sound_")).ToArray();
        var typed = new List<string>();
        var heard = new List<string>();
        string text = "";
        // 1500 frames of 1/30 s give 50 s, enough for all six lines.
        for (int frame = 0; frame < 50 * 30; frame++)
        {
            Engine.Frame(1 / 30f);
            // When the text stops extending the previous frame's text, a new line has begun, so
            // the previous text is recorded as one finished line.
            if (!TextOf("Instruction_text").StartsWith(text)) typed.Add(text);
            text = TextOf("Instruction_text");
            // Each clip name is recorded once, on the first frame its source plays, so heard keeps
            // the order in which the clips started.
            heard.AddRange(sounds.Where(s => s.isPlaying && !heard.Contains(s.clip.name)).Select(s => s.clip.name));
        }
        // The last line is never replaced inside the loop, so it is added here.
        typed.Add(text);
        Assert.Equal(lines, typed);
        Assert.Equal(new[] { "Glad", "Right", "Survived", "Care", "Hardrive", "Said" }, heard);
        Assert.Equal(1, Get<Animator>("Big_Door_close (9)").GetInteger("updoor"));
        Assert.Equal("WarBG", Get<AudioSource>("Game_Controller").clip.name);
        Assert.True(Shown("joystick"));
        Assert.False(Shown("skip"));
    }

    [Fact]
    public void Level0PlaysItsTwoLinesAndSkipCutsTheDialogueShortOnLevels0And1()
    {
        StartLevel(0);
        // The joystick stays hidden while the dialogue runs.
        Assert.False(Shown("joystick"));
        Wait(7.8f);
        Assert.Equal("WHAT are coming?", TextOf("Instruction_text"));
        Assert.True(Get<AudioSource>("Sound_2_whoComming").isPlaying);
        Wait(6);
        Assert.Equal("There should be a better weapon near you find it", TextOf("Instruction_text"));
        // Skipping empties the text and brings back the joystick. 2.5 s later, the 19-character
        // hammer objective has been typed in full.
        Send("Game_Controller", "SkipCommunicationBtn");
        Assert.Equal("", TextOf("Instruction_text"));
        Assert.True(Shown("joystick"));
        Assert.False(Shown("skip"));
        Wait(2.5f);
        Assert.Equal("Find Sci-fi Hammer.", TextOf("Instruction_text"));

        StartLevel(1);
        Wait(7);
        // On level 1, skipping also opens the door that the full dialogue opens.
        Send("Game_Controller", "SkipCommunicationBtn");
        Assert.Equal(1, Get<Animator>("Big_Door_close (9)").GetInteger("updoor"));
        Assert.True(Shown("runBtn"));
        Assert.False(Shown("skip"));
        Wait(45);
        Assert.StartsWith("Go and Kill the Wave of Zombies.", TextOf("Instruction_text"));
        // The clips of the skipped lines must not start later on.
        Assert.False(Get<AudioSource>("Sound_6_Survived").isPlaying);
        Assert.False(Get<AudioSource>("Sound_9_Said").isPlaying);
    }

    [Fact]
    public void CameraSwitchesBetweenFirstAndThirdPerson()
    {
        StartLevel(0);
        // Both controllers accept CameraTPS and CameraFPS. Each switch shows the button for the
        // other view and hides its own.
        Send("Game_Controller", "CameraTPS");
        Assert.True(Get<CameraControl>("Main Camera").thirdPersonActive);
        Assert.True(Shown("FPS_BTN"));
        Assert.False(Shown("TPS_BTN"));
        Send("Game_Controller", "CameraFPS");
        Assert.False(Get<CameraControl>("Main Camera").thirdPersonActive);
        Assert.True(Shown("TPS_BTN"));
        Assert.False(Shown("FPS_BTN"));
        Send("UI_Controller", "CameraTPS");
        Assert.True(Get<CameraControl>("Main Camera").thirdPersonActive);
        Assert.True(Shown("FPS_BTN"));
        Send("UI_Controller", "CameraFPS");
        Assert.False(Get<CameraControl>("Main Camera").thirdPersonActive);
        Assert.True(Shown("TPS_BTN"));
    }

    [Fact]
    public void EnteringAZoneAtItsKillCountOpensItsSpawners()
    {
        StartLevel(3);
        // On level 3, Zone 1 opens at two kills: it activates Zombies, enables spawners 2 to 7 and
        // hides itself.
        Kill(2);
        Enter("Zone 1");
        Assert.True(Shown("Zombies"));
        Assert.Equal("234567", OpenSpawners());
        Assert.False(Shown("Zone 1"));
    }

    [Fact]
    public void ZonesOpenSpawnersOnlyAtTheirLevelsCountsForThePlayer()
    {
        StartLevel(4);
        // A collider other than the player's, here the lift trigger's, is ignored.
        Send("Zone 1", "OnTriggerEnter", Get<Collider>("Lift Trigger"));
        Assert.False(Shown("Zombies"));
        Enter("Zone 1");
        Assert.False(Shown("Zone 1"));
        // Four kills are not Zone 2's count on level 4, so it opens nothing and stays shown.
        Kill(4);
        Enter("Zone 2");
        Assert.Equal("", OpenSpawners());
        Assert.True(Shown("Zone 2"));

        // On level 6, Zone 1 opens all eight spawners without any kills.
        StartLevel(6);
        Enter("Zone 1");
        Assert.Equal("01234567", OpenSpawners());

        // On levels 11 and 12 the zone opens its spawners but stays shown. Level 12 also sets
        // IsWalking without sending zombies to the civilian.
        StartLevel(11);
        Kill(30);
        Enter("Zone 1");
        Assert.Equal("45", OpenSpawners());
        Assert.True(Shown("Zone 1"));

        StartLevel(12);
        Kill(15);
        Enter("Zone 1");
        Assert.Equal("2345", OpenSpawners());
        Assert.True(Game.IsWalking);
        Assert.False(Game.ZombieMovetoCivilian);
        Assert.True(Shown("Zone 1"));
    }

    [Fact]
    public void ZonesClearLevel2StartTheEscortAndSetTheLevel10Flags()
    {
        StartLevel(2);
        // On level 2, Zone 1 at nine kills clears the level instead of opening spawners.
        Kill(9);
        Enter("Zone 1");
        Assert.True(Shown("LevelComplete"));

        // On level 8, three kills and Zone 1 start the escort. They set both flags, the nurse's
        // Idle bool and spawners 1 to 7, and 4 s later the follow objective appears.
        StartLevel(8);
        Wait(8);
        Kill(3);
        Enter("Zone 1");
        Assert.True(Game.IsWalking && Game.ZombieMovetoCivilian);
        Assert.True(Get<Animator>("nurse").GetBool("Idle"));
        Assert.Equal("1234567", OpenSpawners());
        Wait(4);
        Assert.Equal("Objective: Follow me,I will Save you.!", TextOf("Instruction_text"));

        // On level 10, the direction changer and Zone 1 each set their own flag. Zone 1 also turns
        // back on the door collider that level 10 disabled at start. Zone 2 at four kills then
        // starts the escort with spawners 2 to 5.
        StartLevel(10);
        Kill(2);
        Enter("ZOmbieDirectionChanger");
        Assert.True(Game.ZombieDirectionChanged);
        Assert.False(Game.level11_OK);
        Enter("Zone 1");
        Assert.True(Game.level11_OK);
        Assert.True(Get<BoxCollider>("Vertical_Doors_Kit1").enabled);
        Kill(2);
        Enter("Zone 2");
        Assert.True(Game.IsWalking && Game.ZombieMovetoCivilian);
        Assert.Equal("2345", OpenSpawners());
    }

    [Fact]
    public void PauseResumeNextReplayAndHome()
    {
        StartLevel(0);
        // Pause hides the objective, sets timeScale to 0 and silences the listener. Resume undoes
        // all three.
        UI("Paus");
        Assert.True(Shown("pausPanel"));
        Assert.False(Shown("Instruction_text"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        UI("Resume");
        Assert.False(Shown("pausPanel"));
        Assert.True(Shown("Instruction_text"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Next saves level 1 both in PlayerPrefs and in MainMenuController.selectedlevel, and
        // brings up the Level 2 clone.
        UI("Next");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, MainMenuController.selectedlevel);
        Assert.True(Shown("Level 2(Clone)"));
        Engine.Frame(1 / 30f);
        Kill(1);
        UI("Paus");
        // Replay from the pause panel restores timeScale and resets the kill count to 0 on the
        // same level.
        UI("Replay");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("Level 2(Clone)"));
        Assert.Equal(0, Game.zombiekill);
        // Sent without Send's frame so that the loading panel can be seen before the scene
        // switches. One frame later, Main_Menu is active.
        GameObject.Find("UI_Controller").SendMessage("UIButtonClick", "Home");
        Assert.True(Shown("loading"));
        Engine.Frame(1 / 30f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResumeRestoresTheVolumeOnlyWhenMusicOrSoundIsOn()
    {
        StartLevel(0);
        // Music and Sound at 1 are the muted settings, since the menu's musicon and soundon save
        // 1. So Resume leaves the volume at 0 until one of them is 0.
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("Sound", 1);
        UI("Paus");
        UI("Resume");
        Assert.Equal(0, AudioListener.volume);
        PlayerPrefs.SetInt("Sound", 0);
        UI("Paus");
        UI("Resume");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void SoundManagerPlaysTheNamedSoundAtTheSavedEffectsVolume()
    {
        // Slider2 holds the effects volume that the played source takes.
        PlayerPrefs.SetFloat("Slider2", 0.4f);
        StartLevel(0);
        // Sources are named Sound_<index>_<name>, and only the one whose clip is "failed" plays.
        Send("SoundManager", "PlaySound", "failed");
        AudioSource failed = Get<AudioSource>("Sound_1_failed");
        Assert.True(failed.isPlaying);
        Assert.Equal("failed", failed.clip.name);
        Assert.Equal(0.4f, failed.volume);
        Assert.False(Get<AudioSource>("Sound_0_complete").isPlaying);
    }

    [Fact]
    public void SoundsStayQuietWhileSoundIsOffAndTheFirstOfTwoSameNamesPlays()
    {
        PlayerPrefs.SetInt("Sound", 1);
        // GamePlay is loaded directly, so no frame has run before the private sounds array is
        // replaced with two entries that share the name "hit". The asserts then find the sources
        // Sound_0_hit and Sound_1_hit.
        Engine.Load("GamePlay");
        typeof(SoundManager).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Get<SoundManager>("SoundManager"),
            new[] { new Sound { name = "hit", clip = new AudioClip() }, new Sound { name = "hit", clip = new AudioClip() } });
        Wait(4);
        // With Sound at 1, neither the effect nor the typewriter click plays.
        Send("SoundManager", "PlaySound", "hit");
        Assert.False(Get<AudioSource>("Sound_0_hit").isPlaying);
        Assert.False(Get<AudioSource>("Instruction_text").isPlaying);
        PlayerPrefs.SetInt("Sound", 0);
        // Once Sound is 0, a name shared by two entries plays only the first entry's source.
        Send("SoundManager", "PlaySound", "hit");
        Assert.True(Get<AudioSource>("Sound_0_hit").isPlaying);
        Assert.False(Get<AudioSource>("Sound_1_hit").isPlaying);
    }

    [Fact]
    public void TypewriterRevealsACharacterEveryTenthOfASecondWithAClick()
    {
        StartLevel(0);
        // After the start frame and 0.6 s, only two characters show. The 35-character objective
        // then needs 3.5 s, which the next wait covers.
        Wait(0.6f);
        Assert.Equal("Ob", TextOf("Instruction_text"));
        Assert.True(Get<AudioSource>("Instruction_text").isPlaying);
        Wait(3.5f);
        Assert.Equal("Objective: Go and Kill the Zombies.", TextOf("Instruction_text"));
    }

    [Fact]
    public void LiftStartsForThePlayerPickupsSpinAndTheImageEffectTurnsItselfOff()
    {
        StartLevel(0);
        // The camera's image effect is already off once the level has started.
        Assert.False(Get<ImageEffectBase>("Main Camera").enabled);
        float before = GameObject.Find("Pickup").transform.eulerAngles.y;
        // Three frames turn the pickup 30°, or 10° per frame. The modulo handles the wrap past
        // 360, and the check compares to two decimal places.
        Wait(0.1f);
        Assert.Equal((before + 30) % 360, GameObject.Find("Pickup").transform.eulerAngles.y, 2);
        // The player entering the lift trigger enables the lift's animator.
        Enter("Lift Trigger");
        Assert.True(Get<Animator>("Lift").enabled);
    }
}
