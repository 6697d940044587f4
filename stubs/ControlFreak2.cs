// Stand-in for the ControlFreak2 touch-controls package: there is no touch screen here, so no
// button is ever held.
namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetButton(string buttonName) => false;
    }
}
