// The start: a console host that does the engine's part. It registers the game's scenes, loads
// "Splash", then reads one command a line from standard input, echoes it and runs one frame
// (1/30 s) after it. It ends at the end of input or when the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main passes each input line to Run and then steps one frame, so every line costs exactly one
/// frame, whether or not it can be read. Run takes the first word as the command and passes the
/// other words to Target. Target picks the active object named by the longest leading run of those
/// words and returns the leftover words as arguments. Each handled case acts and returns. A line
/// that matches no case, or fails a case's guard, falls through to the usage message. The look
/// command walks the root objects with Show, which prints each component through Describe.
/// </summary>
public static class Program
{
    const float Step = 1 / 30f;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Splash");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // RemoveEmptyEntries drops runs of spaces. A blank line gives no words, so
            // FirstOrDefault yields null and the usage message prints.
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Engine.Frame(Step);
        }
    }

    static void Run(string[] words)
    {
        string[] rest = words.Skip(1).ToArray();
        GameObject target = Target(rest, out string[] args);
        switch (words.FirstOrDefault())
        {
            case "wait" when rest.Length == 1 && float.TryParse(rest[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // The loop starts at 1 because Main's loop supplies the last frame. "wait 1" gives
                // Math.Round(30) = 30, so 29 frames run here plus one after Run; "wait 0.1" gives
                // 3 frames in all.
                for (int i = 1; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
                return;
            // A button's click or the FPS package's call.
            case "send" when target && args.Length > 0:
                // With no word after the method, null is sent. If the next word is an integer,
                // such as "METHOD 3 x", it is sent as the int 3 and any later words are dropped.
                // Otherwise all the remaining words are joined, so "METHOD hi there" sends "hi
                // there".
                object value = args.Length == 1 ? null : int.TryParse(args[1], out int number) ? number : string.Join(" ", args.Skip(1));
                target.SendMessage(args[0], value);
                return;
            // The invariant culture makes "0.5" parse the same in every locale. The value is
            // written straight into the slider.
            case "slide" when target && target.GetComponent<Slider>() && args.Length == 1 &&
                              float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float position):
                target.GetComponent<Slider>().value = position;
                return;
            // The player walks into a trigger zone.
            case "enter" when target && args.Length == 0:
                // This needs an active object tagged Player that has a Collider; only the GamePlay
                // scene builds one.
                target.SendMessage("OnTriggerEnter", GameObject.FindWithTag("Player").GetComponent<Collider>());
                return;
            case "look" when rest.Length == 0:
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject g in Engine.Objects.Where(g => !g.transform.parent)) Show(g, "  ");
                return;
            case "prefs" when rest.Length == 0:
                foreach (var pref in Engine.Prefs) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} = {1}", pref.Key, pref.Value));
                return;
        }
        Console.WriteLine("can't read that line: wait SECONDS | send OBJECT METHOD [ARG] | slide OBJECT VALUE | enter OBJECT | look | prefs (OBJECT: an active object's name)");
    }

    /// <summary>The active object named by the longest run of leading words, and the words after it.</summary>
    static GameObject Target(string[] words, out string[] args)
    {
        // Names are tried longest first so that names with spaces match. For "Main Camera x", n =
        // 3 tries "Main Camera x" and fails, then n = 2 finds Main Camera and leaves args ["x"].
        for (int n = words.Length; n > 0; n--)
        {
            GameObject found = GameObject.Find(string.Join(" ", words.Take(n)));
            args = words.Skip(n).ToArray();
            if (found) return found;
        }
        // With no match, every word stays an argument, and the null target makes the commands that
        // need a target fall through.
        args = words;
        return null;
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object hides its whole subtree, because the recursion stops here.
        if (!g.activeSelf) return;
        Console.WriteLine(indent + g.name + string.Concat(g.GetComponents<Component>().Select(Describe)));
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }

    static string Describe(Component c)
    {
        string off = c is Behaviour b && !b.enabled ? " (off)" : "";
        switch (c)
        {
            case Transform t:
                // A zero position or rotation prints nothing, so a spawn point at (2, 0, 10)
                // prints only " at (2, 0, 10)".
                return (t.localPosition.Equals(new Vector3()) ? "" : " at " + t.localPosition) +
                       (t.eulerAngles.Equals(new Vector3()) ? "" : " turned " + t.eulerAngles);
            case Text text:
                return " text \"" + text.text + "\"";
            case Button button:
                return " button" + (button.interactable ? "" : " (not interactable)") + off;
            case Slider slider:
                return " slider " + slider.value.ToString(CultureInfo.InvariantCulture);
            case AudioSource audio:
                return string.Format(CultureInfo.InvariantCulture, " audio {0} {1}{2} volume {3}",
                    audio.clip ? audio.clip.name : "-", audio.isPlaying ? "playing" : "stopped", audio.mute ? " muted" : "", audio.volume);
            case Animator animator:
                // With no parameters set, the Animator's text is empty, and TrimEnd drops the
                // trailing space.
                return (" animator " + animator).TrimEnd() + off;
            // The FPS package's stand-ins: the fields that the game sets.
            case MonoBehaviour m when m.GetType().Assembly == typeof(Engine).Assembly:
                // Any MonoBehaviour whose type is in Engine's assembly prints its own public
                // instance fields. For example, the player's FPSPlayer prints " FPSPlayer
                // hitPoints=100".
                return " " + m.GetType().Name + string.Concat(m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => " " + f.Name + "=" + f.GetValue(m))) + off;
        }
        // Other components print nothing unless they are disabled Behaviours, such as " (Camera
        // off)".
        return off.Length == 0 ? "" : " (" + c.GetType().Name + " off)";
    }
}
