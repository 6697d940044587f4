/*
 * Drives the Splash and Main_Menu scenes through MainMenuController messages, mostly
 * MainMenuButtonClick with a button name. It checks the panels shown, the PlayerPrefs saved, the
 * audio sources and the lines printed to the console. Each test starts from the empty PlayerPrefs
 * of a first launch. So the defaults that the menu saves on loading (200 cash, one level unlocked,
 * weapon 2 owned) are what the store and level tests build on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashShowsAnAdKeepsTheScreenAwakeAndOpensTheMenuAfter1_2sOfRealTime()
    {
        // Both are set to values the splash must change or ignore. The sleep timeout has to become
        // NeverSleep, and with timeScale at 0 the switch at 1.2 s cannot depend on scaled time.
        Screen.sleepTimeout = 0;
        Time.timeScale = 0;
        // The output printed while loading must contain "sequence 0". After 1.1 s the splash is
        // still active, and after 1.3 s the menu is.
        string printed = Printed(() => { Load("Splash"); Wait(1.1f); });
        Assert.Contains("sequence 0", printed);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Wait(0.2f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FirstStartSavesDefaultsShowsCashAndLocksAllButTheFirstLevel()
    {
        Load("Main_Menu");
        // A first start saves these defaults.
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Slider1"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockWeaponNo2"));
        Assert.Equal("200", TextOf("cashText"));
        // Only the first level's button is unlocked, and button index 14 is disabled.
        Menu("Play");
        Assert.True(Shown("Level 1"));
        Assert.False(Shown("Lock 1"));
        Assert.False(Shown("Level 2"));
        Assert.True(Shown("Lock 2"));
        Assert.False(Get<MainMenuController>("MainMenuController").allSelectedButton[14].GetComponent<UnityEngine.UI.Button>().enabled);
    }

    [Fact]
    public void StartAgainstASavedGameKeepsItsProgressAndPlacesTheLevelList()
    {
        // A saved game is kept as it is. UnlockLevel 3 shows levels up to "Level 4", since names
        // count from one, and the saved Container value becomes the level list's x position.
        PlayerPrefs.SetInt("TotalCash", 900);
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("UnlockLevel", 3);
        PlayerPrefs.SetFloat("Container", 451.9108f);
        Load("Main_Menu");
        Menu("Play");
        Assert.Equal("900", TextOf("cashText"));
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.True(Shown("Level 4"));
        Assert.False(Shown("Lock 4"));
        Assert.False(Shown("Level 5"));
        Assert.True(Shown("Lock 5"));
        Assert.Equal(451.9108f, GameObject.Find("levelContainer").transform.localPosition.x);
    }

    [Fact]
    public void MenuButtonsOpenAndClosePanelsOpenLinksAndQuit()
    {
        Load("Main_Menu");
        Menu("Setting");
        Assert.True(Shown("SettingPanel"));
        // Each menu button click plays buttonClickSound.
        Assert.True(Get<AudioSource>("buttonClickSound").isPlaying);
        Menu("SettingBack");
        Assert.False(Shown("SettingPanel"));
        Menu("Exit");
        Assert.True(Shown("ExitPanel"));
        Menu("ExitNo");
        Assert.False(Shown("ExitPanel"));
        Menu("Play");
        Send("MainMenuController", "LevelBack");
        Assert.False(Shown("levelPanel"));
        // These three buttons only print or set a flag: the two store links appear in the captured
        // output, and ExitYes sets Engine.quit.
        string printed = Printed(() => { Menu("MoreGame"); Menu("Rateus"); Menu("ExitYes"); });
        Assert.Contains("https://play.google.com/store/apps/developer?id=Sample+Studio", printed);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.samplestudio.app", printed);
        Assert.True(Engine.quit);
        // The engine's state is static, so the flag is reset for the tests that follow.
        Engine.quit = false;
    }

    [Fact]
    public void MusicAndSoundButtonsMuteAndTheSlidersSetAndSaveTheVolumes()
    {
        Load("Main_Menu");
        // The "on" buttons mute their source and save 1, and the "off" buttons unmute it.
        Menu("musicon");
        Assert.True(Get<AudioSource>("musicBg").mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Menu("musicoff");
        Assert.False(Get<AudioSource>("musicBg").mute);
        Menu("soundon");
        Assert.True(Get<AudioSource>("buttonClickSound").mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Menu("soundoff");
        Assert.False(Get<AudioSource>("buttonClickSound").mute);
        Menu("Setting");
        // Slider values are applied and saved within the next 0.1 s: the music goes to 0 and the
        // effects to 0.5.
        Get<UnityEngine.UI.Slider>("slider1").value = 0;
        Get<UnityEngine.UI.Slider>("slider2").value = 0.5f;
        Wait(0.1f);
        Assert.Equal(0f, Get<AudioSource>("musicBg").volume);
        Assert.Equal(0.5f, Get<AudioSource>("buttonClickSound").volume);
        Assert.Equal(0f, PlayerPrefs.GetFloat("Slider1"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Slider2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void StoreOpensAndBrowsesGunsWithTheirPriceOrOwnership()
    {
        Load("Main_Menu");
        Menu("Store");
        // The store opens on gun 1, equipped. Gun 2, owned from the defaults, shows no buy button.
        // Gun 3 shows a price of 250, the buy button and the lock.
        Assert.True(Shown("1"));
        Assert.True(Shown("EquipedImage"));
        Send("MainMenuController", "RightBtnClick");
        Assert.True(Shown("2"));
        Assert.False(Shown("1"));
        Assert.True(Shown("EquipedImage"));
        Assert.False(Shown("buyBtn"));
        Assert.Equal(2, MainMenuController.finalSelectedGun);
        Send("MainMenuController", "RightBtnClick");
        Assert.Equal("250", TextOf("gunsPriceText"));
        Assert.True(Shown("buyBtn"));
        Assert.True(Shown("lockIcon"));
        Assert.False(Shown("EquipedImage"));
        Send("MainMenuController", "LeftBtnClick");
        Assert.True(Shown("2"));
        // Back on an owned gun, the price text is emptied.
        Assert.Equal("", TextOf("gunsPriceText"));
        Menu("StoreNext");
        Assert.False(Shown("StorePanel"));
        Assert.True(Shown("levelPanel"));
        Menu("Store");
        Menu("StoreBack");
        Assert.False(Shown("StorePanel"));
    }

    [Fact]
    public void StoreArrowsHideAtEachEnd()
    {
        Load("Main_Menu");
        Menu("Store");
        Assert.False(Shown("leftButton"));
        // Four right clicks walk through guns 1 to 5. The right arrow hides on gun 5 and
        // leftButton hides on gun 1, where finalSelectedGun returns to 1.
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Shown("RightBtn"));
            Send("MainMenuController", "RightBtnClick");
        }
        Assert.False(Shown("RightBtn"));
        Assert.True(Shown("5"));
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Shown("leftButton"));
            Send("MainMenuController", "LeftBtnClick");
        }
        Assert.False(Shown("leftButton"));
        Assert.True(Shown("1"));
        Assert.False(Shown("buyBtn"));
        Assert.True(Shown("EquipedImage"));
        Assert.Equal(1, MainMenuController.finalSelectedGun);
    }

    [Fact]
    public void BuyingPaysTheShownPriceAndOwnsTheGun()
    {
        PlayerPrefs.SetInt("TotalCash", 300);
        Load("Main_Menu");
        Menu("Store");
        Send("MainMenuController", "RightBtnClick");
        Send("MainMenuController", "RightBtnClick");
        // The price is read from the screen so the deduction can be checked against it. 300 - 250
        // leaves 50, which is saved and shown, and weapon 3 becomes owned.
        int shown = int.Parse(TextOf("gunsPriceText"));
        Send("MainMenuController", "buyButtonClick");
        Assert.Equal(300 - shown, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal((300 - shown).ToString(), TextOf("cashText"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockWeaponNo3"));
        Assert.True(Shown("EquipedImage"));
        Assert.False(Shown("buyBtn"));
    }

    [Fact]
    public void OwnedGunsOfferNoBuyAndTooLittleCashWarnsFor1_5s()
    {
        Load("Main_Menu");
        Menu("Store");
        Send("MainMenuController", "RightBtnClick");
        Assert.False(Shown("buyBtn"));
        // Gun 4 costs more than the default 200. So the buy leaves cash and ownership unchanged
        // and shows notCashavailable for between 1.4 s and 1.6 s.
        Send("MainMenuController", "RightBtnClick");
        Send("MainMenuController", "RightBtnClick");
        Send("MainMenuController", "buyButtonClick");
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockWeaponNo4"));
        Assert.True(Shown("buyBtn"));
        Assert.True(Shown("notCashavailable"));
        Wait(1.4f);
        Assert.True(Shown("notCashavailable"));
        Wait(0.2f);
        Assert.False(Shown("notCashavailable"));
    }

    [Fact]
    public void ChoosingALevelSavesItHidesTheBannerShowsLoadingAndStartsThatLevel()
    {
        Load("Main_Menu");
        Menu("Play");
        // Sent directly instead of through Send, so the state right after the click is seen before
        // any frame. The banner line is printed, level 3 is saved, loading is shown, the level
        // panel is hidden and the music is muted.
        string printed = Printed(() => GameObject.Find("MainMenuController").SendMessage("SetActiveLevelNumberPref", 3));
        Assert.Contains("hide the banner", printed);
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.True(Shown("loading"));
        Assert.False(Shown("levelPanel"));
        Assert.True(Get<AudioSource>("musicBg").mute);
        // Within 0.1 s, GamePlay is active with the Level 4 clone.
        Wait(0.1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Level 4(Clone)"));
    }
}
