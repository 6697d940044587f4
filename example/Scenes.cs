// The game's three scenes, built in code as the engine's editor would have saved them: only the
// objects that the scripts use, named as the code looks them up or as the fields are named, and
// wired into the fields as the inspector would. Clips are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Register maps each scene name to a builder that Engine.Load runs later, so nothing here is built
/// until a load. The builders create objects through the Make helpers, attach components and assign
/// them to the scripts' fields. GamePlay also reads the saved level to choose which controls and
/// help panel start active. LevelPrefab builds one hierarchy per level and takes it out of the
/// scene with Engine.Prefab, which leaves Game_Controller.Levels holding the only references to
/// copy from.
/// </summary>
public static class Scenes
{
    // Each level's TotalKillingZombie, above every kill count that its branches test for.
    static readonly int[] TotalKills = { 5, 16, 10, 10, 10, 10, 10, 20, 10, 25, 40, 45, 50, 20, 30 };

    /// <summary>
    /// Each name becomes a Sound whose clip has the same name; GamePlay installs these into
    /// SoundManager.
    /// </summary>
    static readonly string[] SoundNames = { "complete", "failed", "whoComming", "FineWeapon", "Glad", "Right", "Survived", "Care", "Hardrive", "Said" };

    public static void Register()
    {
        Engine.AddScene("Splash", () => Make<splashLoader>("splashLoader"));
        Engine.AddScene("Main_Menu", MainMenu);
        Engine.AddScene("GamePlay", GamePlay);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // The parent is set before SetActive so that SetActive sees the real hierarchy. A new
        // object is already active, so passing true returns at once.
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The component is added after the active state is set. While a scene is being built,
    /// Engine.Awake skips the component, and Engine.Load wakes the active ones afterwards.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Audio(string name)
    {
        AudioSource source = Make<AudioSource>(name);
        source.clip = Clip(name);
        return source.gameObject;
    }

    static void MainMenu()
    {
        MainMenuController menu = Make<MainMenuController>("MainMenuController");
        menu.musicBg = Audio("musicBg");
        menu.musicBg.GetComponent<AudioSource>().Play();
        menu.buttonClickSound = Audio("buttonClickSound");
        menu.cashText = Make<Text>("cashText");

        // The sliders sit under the hidden SettingPanel, so GameObject.Find, and with it the
        // console's slide command, reaches them only once the panel is shown.
        menu.SettingPanel = Make("SettingPanel", null, false);
        menu.slider1 = Make<Slider>("slider1", menu.SettingPanel.transform);
        menu.slider2 = Make<Slider>("slider2", menu.SettingPanel.transform);
        menu.ExitPanel = Make("ExitPanel", null, false);

        menu.levelPanel = Make("levelPanel", null, false);
        menu.levelContainer = Make("levelContainer", menu.levelPanel.transform).transform;
        menu.allSelectedButton = new GameObject[15];
        menu.allLockedButton = new GameObject[15];
        // Fifteen level buttons and fifteen locks, named "Level 1" to "Level 15" and "Lock 1" to
        // "Lock 15", all start hidden inside the hidden levelPanel.
        for (int i = 0; i < 15; i++)
        {
            menu.allSelectedButton[i] = Make<Button>("Level " + (i + 1), menu.levelContainer, false).gameObject;
            menu.allLockedButton[i] = Make("Lock " + (i + 1), menu.levelContainer, false);
        }
        menu.loading = Make("loading", null, false);
        menu.LoadingText = Make<Text>("LoadingText", menu.loading.transform);
        menu.LoadingText.text = "Loading...";

        menu.StorePanel = Make("StorePanel", null, false);
        Transform store = menu.StorePanel.transform;
        menu.newGunsSprites = new GameObject[5];
        menu.GunProperties = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The gun sprites are named "1" to "5", and only the first gun's sprite and properties
            // start active.
            menu.newGunsSprites[i] = Make((i + 1).ToString(), store, i == 0);
            menu.GunProperties[i] = Make("GunProperties " + (i + 1), store, i == 0);
        }
        // By gun number: gun 1 is the starter and gun 2 is given on every start.
        menu.prices = new[] { 0, 0, 0, 250, 1000, 2500 };
        menu.gunsPriceText = Make<Text>("gunsPriceText", store);
        menu.lockIcon = Make("lockIcon", store, false);
        menu.EquipedImage = Make("EquipedImage", store);
        menu.buyBtn = Make("buyBtn", store, false);
        menu.leftButton = Make("leftButton", store);
        menu.RightBtn = Make("RightBtn", store);
        menu.notCashavailable = Make<Text>("notCashavailable", store, false);
        menu.notCashavailable.text = "Not enough cash";
    }

    static void GamePlay()
    {
        // An unset key reads as 0, so a first run builds level 0.
        int level = PlayerPrefs.GetInt("level");
        // This one inactive Zombies object is shared as the spawnerOn of every zone in every
        // level.
        GameObject zombies = Make("Zombies", null, false);

        Game_Controller game = Make<Game_Controller>("Game_Controller");
        game.gameObject.AddComponent<AudioSource>();
        game.BGMusic = Clip("BGMusic");
        game.SironMusic = Clip("SironMusic");
        game.WarBG = Clip("WarBG");
        // This builds fifteen level hierarchies, with index 0 for Level 1; each is a prefab and
        // not part of the scene.
        game.Levels = Enumerable.Range(0, 15).Select(i => LevelPrefab(i, zombies)).ToArray();
        game.TPS_BTN = Make("TPS_BTN");
        game.FPS_BTN = Make("FPS_BTN", null, false);
        // Levels 0 and 1 open with the intro dialogue: the controls wait and the skip button shows.
        game.joystick = Make("joystick", null, level > 1);
        game.runBtn = Make("runBtn", null, level > 1);
        game.skip = Make("skip", null, level < 2);
        game.Instruction_text = Make<Text>("Instruction_text");
        game.Instruction_text.gameObject.AddComponent<AudioSource>();
        game.Instruction_text.gameObject.AddComponent<UITextTypeWriter>().textClip = Clip("textClip");
        // There are eighteen help panels, "Help 0" to "Help 17", and only the one whose index
        // equals the saved level starts active.
        game._userHelpPanel = Enumerable.Range(0, 18).Select(i => Make("Help " + i, null, i == level)).ToArray();
        game.LevelComplete = Make("LevelComplete", null, false);
        Transform complete = game.LevelComplete.transform;
        game.TotalKill = Make<Text>("TotalKill", complete);
        game.HeadShot = Make<Text>("HeadShot", complete);
        game.credit = Make<Text>("credit", complete);
        game.nextbtn = Make<Button>("nextbtn", complete).gameObject;
        game.LevelFailed = Make("LevelFailed", null, false);

        UI_Controller ui = Make<UI_Controller>("UI_Controller");
        ui.loading = Make("loading", null, false);
        ui.pausPanel = Make("pausPanel", null, false);
        ui.TPS_BTN = game.TPS_BTN;
        ui.FPS_BTN = game.FPS_BTN;

        SoundManager soundManager = Make<SoundManager>("SoundManager");
        // The sounds field is not public, so it is set by reflection. If that field is renamed,
        // GetField returns null and this line throws.
        typeof(SoundManager).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(soundManager, SoundNames.Select(n => new Sound { name = n, clip = Clip(n) }).ToArray());

        // This Collider is what the console's enter command passes to OnTriggerEnter, found
        // through the Player tag.
        Collider player = Make<Collider>("Player");
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<FPSPlayer>().hitPoints = 100;
        game.Playerobj = player.transform;
        Camera camera = Make<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraControl>();
        camera.gameObject.AddComponent<ImageEffectBase>();
        Make<HealthText>("Health Text").healthGui = 100;

        // The pistol is child 3, as Game_Controller expects.
        Transform weapons = Make("Weapon Pivot V Bob").transform;
        // The array order fixes the child indices: Machine Gun 0, Shotgun 1, Grenade 2, Pistol 3.
        foreach (string weapon in new[] { "Machine Gun", "Shotgun", "Grenade", "Pistol" })
        {
            WeaponBehavior behavior = Make<WeaponBehavior>(weapon, weapons);
            behavior.ammo = behavior.maxAmmo = 30;
            behavior.bulletsLeft = 12;
        }
        // Child 2 is the Grenade, given the order above.
        game.GrenadeAmmo = weapons.GetChild(2).gameObject;

        Transform spawners = Make("NPC Spawner").transform;
        // Ten spawners, "Spawner 0" to "Spawner 9", all start disabled.
        for (int i = 0; i < 10; i++) Make<NPCSpawner>("Spawner " + i, spawners).enabled = false;

        Make<Animator>("nurse");
        Make<BoxCollider>("Vertical_Doors_Kit1");
        Make<Animator>("Big_Door_close (9)").gameObject.AddComponent<AudioSource>().clip = Clip("door");
        Animator lift = Make<Animator>("Lift");
        lift.enabled = false;
        Make<liftup>("Lift Trigger", lift.transform).gameObject.AddComponent<Collider>();
        Make<pickupobject_Rotator>("Pickup");
    }

    static GameObject LevelPrefab(int level, GameObject zombies)
    {
        GameObject root = Make("Level " + (level + 1));
        GameObject spawnPoint = Make("SpwanPoint", root.transform);
        spawnPoint.tag = "SpwanPoint";
        // The x coordinate is the level index, so level 3's spawn point sits at (3, 0, 10) and
        // copies of different levels can be told apart.
        spawnPoint.transform.localPosition = new Vector3(level, 0, 10);
        string[] zones = { "Zone 1", "Zone 2", "Zone 3", "ZOmbieDirectionChanger" };
        // Only level index 10 (Level 11) gets the fourth zone, ZOmbieDirectionChanger; every other
        // level gets Zone 1 to Zone 3.
        foreach (string name in zones.Take(level == 10 ? 4 : 3))
        {
            spawneron zone = Make<spawneron>(name, root.transform);
            zone.gameObject.AddComponent<Collider>();
            zone.spawnerOn = zombies;
            // Every zone of a level gets the same total: index 0 gets 5 and index 14 gets 30.
            zone.TotalKillingZombie = TotalKills[level];
        }
        // Once removed from the scene list, the hierarchy stays out of Find, look and the frame
        // loop, and its scripts are never woken. Instantiate copies it.
        Engine.Prefab(root);
        return root;
    }
}
