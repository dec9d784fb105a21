// Stand-in for UnityEngine's Input, Touch, TouchPhase and KeyCode (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only three of Unity's key codes exist here, and they keep Unity's values.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Home = 278
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    // State is set through Engine.SetMouse/SetKey/PressKey; Down and Up last one frame.
    // As on Android, the mouse (button 0) and touch 0 are the same finger.
    public static class Input
    {
        internal static Vector3 mouse, lastMouse, delta;
        internal static bool held, down, up, pendDown, pendUp;
        internal static Touch[] touchList = new Touch[0];
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysPendDown = new HashSet<KeyCode>(), keysPendUp = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> tapped = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 can ever read as held here, where Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && (held || down); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key) || keysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchList.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return touchList[index];
        }

        // "Mouse X"/"Mouse Y": pointer movement over the last frame (0.1 per pixel); other axes read 0.
        public static float GetAxis(string axisName)
        {
            // Axes that Unity's default input settings define, such as Horizontal, also read 0
            // here, and an unknown name gives 0 where Unity throws an ArgumentException.
            return axisName == "Mouse X" ? delta.x * 0.1f : axisName == "Mouse Y" ? delta.y * 0.1f : 0f;
        }

        internal static void SetMouse(Vector3 position, bool pressed)
        {
            mouse = position;
            if (pressed && !held)
            {
                pendDown = true;
            }
            if (!pressed && held)
            {
                pendUp = true;
            }
            held = pressed;
        }

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && keys.Add(key))
            {
                keysPendDown.Add(key);
            }
            if (!pressed && keys.Remove(key))
            {
                keysPendUp.Add(key);
            }
        }

        // Called once per frame before Update: pending presses become this frame's Down/Up.
        internal static void NextFrame()
        {
            foreach (KeyCode k in releaseNext)
            {
                SetKey(k, false);
            }
            releaseNext = new HashSet<KeyCode>(tapped);
            tapped.Clear();
            keysDown = new HashSet<KeyCode>(keysPendDown);
            keysUp = new HashSet<KeyCode>(keysPendUp);
            keysPendDown.Clear();
            keysPendUp.Clear();
            down = pendDown;
            up = pendUp;
            pendDown = pendUp = false;
            delta = mouse - lastMouse;
            lastMouse = mouse;
            if (held || down || up)
            {
                TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : delta.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
                touchList = new Touch[] { new Touch { fingerId = 0, position = new Vector2(mouse.x, mouse.y), deltaPosition = new Vector2(delta.x, delta.y), phase = phase } };
            }
            else
            {
                touchList = new Touch[0];
            }
        }

        internal static void Reset()
        {
            mouse = lastMouse = delta = Vector3.zero;
            held = down = up = pendDown = pendUp = false;
            touchList = new Touch[0];
            keys.Clear(); keysDown.Clear(); keysUp.Clear(); keysPendDown.Clear(); keysPendUp.Clear(); tapped.Clear(); releaseNext.Clear();
        }
    }
}
