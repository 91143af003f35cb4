// Stand-in for the engine's keyboard, mouse and joystick input and the cursor, and for the cross-platform input package (CrossPlatformInputManager); the host presses keys and holds axes.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Return, Escape, Space, LeftShift, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static List<string> Joysticks = new List<string>();

        // Host side: a key pressed this frame, keys held and let go, axes held by name.
        public static void Press(KeyCode key) { pressed.Add(key); }
        public static void Hold(KeyCode key) { held.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKey(KeyCode key) { return pressed.Contains(key) || held.Contains(key); }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0;
        }

        public static string[] GetJoystickNames() { return Joysticks.ToArray(); }

        internal static void EndFrame() { pressed.Clear(); }

        internal static void Reset()
        {
            pressed.Clear();
            held.Clear();
            axes.Clear();
            Joysticks.Clear();
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // Stand-in for the cross-platform input package: it reads the same axes as the engine's Input.
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return UnityEngine.Input.GetAxis(name); }
    }
}
