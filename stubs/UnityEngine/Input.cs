// Stand-in for Unity's input (not Unity's code): the engine's commands set it for one frame at a time.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        KeypadEnter
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static KeyCode? keyUp;
        // Unity's screen points: bottom-left origin. Off the screen until the first click.
        public static Vector3 mousePosition = new Vector3(-100, -100, 0);

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
    }
}
