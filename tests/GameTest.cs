using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the console host does: the scenes of example/, frames of 1/30 s and
/// SendMessage on named objects. Each test starts from cleared PlayerPrefs and timeScale 1.</summary>
public abstract class GameTest
{
    const float Step = 1 / 30f;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame(Step);
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    protected static void Send(string name, string method, object value = null)
    {
        GameObject.Find(name).SendMessage(method, value);
        Engine.Frame(Step);
    }

    protected static void Menu(string button) => Send("MainMenuController", "MainMenuButtonClick", button);

    protected static void UI(string button) => Send("UI_Controller", "UIButtonClick", button);

    /// <summary>Chooses the level in the main menu; GamePlay loads and its level's zones start.</summary>
    protected static void StartLevel(int level)
    {
        Load("Main_Menu");
        Send("MainMenuController", "SetActiveLevelNumberPref", level);
        Engine.Frame(Step);
    }

    protected static void Kill(int count)
    {
        for (int i = 0; i < count; i++) Send("Game_Controller", "zombiekillfun");
    }

    protected static void Enter(string zone) => Send(zone, "OnTriggerEnter", GameObject.FindWithTag("Player").GetComponent<Collider>());

    protected static bool Shown(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    /// <summary>The indexes of the open spawners under "NPC Spawner", as digits.</summary>
    protected static string OpenSpawners()
    {
        Transform spawners = GameObject.Find("NPC Spawner").transform;
        return string.Concat(Enumerable.Range(0, spawners.childCount).Where(i => spawners.GetChild(i).GetComponent<NPCSpawner>().enabled));
    }

    protected static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { act(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
