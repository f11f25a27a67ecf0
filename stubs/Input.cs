// Stand-in for the engine's Input, Time and Screen: the start and the tests set the keys held, the
// touches and the mouse for the next frame; a frame is one fixed step of 0.02 s game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, RightControl, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static Touch[] touches { get; set; } = new Touch[0];
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && last.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void NextFrame() => last = new HashSet<KeyCode>(keys);

        internal static void Clear()
        {
            keys.Clear();
            last.Clear();
            touches = new Touch[0];
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time => (float)Engine.now;
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }
}
