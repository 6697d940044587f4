// Stand-in for the engine's UI components (namespace UnityEngine.UI): the members that the game
// sets and reads. Nothing is drawn; the console host's `look` prints them.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour { }

    public class Button : Behaviour { public bool interactable = true; }

    public class Slider : Behaviour { public float value; }
}
