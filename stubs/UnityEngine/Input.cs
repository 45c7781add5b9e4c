// Stand-in for UnityEngine.Input (Unity engine): touches, mouse, keys and axes injected by the host for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public float deltaTime { get; set; }

        public int tapCount { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<Touch> injectedTouches = new List<Touch>();
        static readonly Dictionary<int, Vector2> lastTouchPositions = new Dictionary<int, Vector2>();
        static readonly HashSet<KeyCode> injectedKeys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> injectedAxes = new Dictionary<string, float>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] frameTouches = new Touch[0];
        static Vector3 injectedMouse;
        static bool injectedMouseDown;
        static Vector3 previousMouse;
        static bool mouseHeld;
        static bool mouseWasHeld;

        public static void InjectTouch(Vector2 position, TouchPhase phase, int fingerId = 0)
        {
            injectedTouches.Add(new Touch { position = position, phase = phase, fingerId = fingerId, tapCount = 1 });
        }

        public static void InjectKey(KeyCode key)
        {
            injectedKeys.Add(key);
        }

        public static void InjectMouse(Vector3 position, bool buttonDown)
        {
            injectedMouse = position;
            injectedMouseDown = buttonDown;
        }

        public static void InjectAxis(string axisName, float value)
        {
            injectedAxes[axisName] = value;
        }

        internal static void BeginFrame()
        {
            List<Touch> touches = new List<Touch>();
            foreach (Touch t in injectedTouches)
            {
                Touch touch = t;
                touch.deltaTime = Time.unscaledDeltaTime;
                touch.deltaPosition = touch.phase == TouchPhase.Began || !lastTouchPositions.TryGetValue(t.fingerId, out Vector2 last) ? Vector2.zero : t.position - last;
                lastTouchPositions[t.fingerId] = t.position;
                touches.Add(touch);
            }
            injectedTouches.Clear();
            frameTouches = touches.ToArray();
            previousKeys = keys;
            keys = new HashSet<KeyCode>(injectedKeys);
            injectedKeys.Clear();
            axes = new Dictionary<string, float>(injectedAxes);
            injectedAxes.Clear();
            previousMouse = mousePosition;
            mousePosition = injectedMouse;
            mouseWasHeld = mouseHeld;
            mouseHeld = injectedMouseDown;
        }

        internal static void EndFrame()
        {
            frameTouches = new Touch[0];
        }

        internal static void Reset()
        {
            injectedTouches.Clear();
            lastTouchPositions.Clear();
            injectedKeys.Clear();
            injectedAxes.Clear();
            keys.Clear();
            previousKeys.Clear();
            axes.Clear();
            frameTouches = new Touch[0];
            injectedMouse = previousMouse = mousePosition = Vector3.zero;
            injectedMouseDown = mouseHeld = mouseWasHeld = false;
        }

        #region Touches

        /// <summary>
        /// Always true here; Unity reports whether the device actually supports touch.
        /// </summary>
        public static bool touchSupported
        {
            get { return true; }
        }

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount
        {
            get { return frameTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])frameTouches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return frameTouches[index];
        }

        #endregion

        #region Mouse

        public static Vector3 mousePosition { get; private set; }

        public static Vector2 mouseScrollDelta
        {
            get { return new Vector2(0f, GetAxis("Mouse ScrollWheel")); }
        }

        /// <summary>
        /// Only button 0 can be held in this stub; Unity also reports the right and middle buttons
        /// as 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseHeld && !mouseWasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouseHeld && mouseWasHeld;
        }

        #endregion

        #region Keys, buttons and axes

        public static bool anyKey
        {
            get { return keys.Count > 0 || mouseHeld; }
        }

        public static bool anyKeyDown
        {
            get { return keys.Count > 0 || GetMouseButtonDown(0); }
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !previousKeys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !keys.Contains(key) && previousKeys.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(KeyFromName(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyFromName(name));
        }

        /// <summary>
        /// An unknown key name gives KeyCode.None here, so the key queries return false; Unity
        /// throws an ArgumentException for key names it does not know.
        /// </summary>
        static KeyCode KeyFromName(string name)
        {
            string n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0]))
            {
                n = "Alpha" + n;
            }
            if (n == "up" || n == "down" || n == "left" || n == "right")
            {
                n += "Arrow";
            }
            return Enum.TryParse(n, true, out KeyCode key) ? key : KeyCode.None;
        }

        /// <summary>
        /// An axis that was not injected and is not Mouse X or Mouse Y gives 0 here; Unity throws
        /// an ArgumentException for axis names not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axes.TryGetValue(axisName, out float value))
            {
                return value;
            }
            switch (axisName)
            {
                case "Mouse X":
                    return (mousePosition.x - previousMouse.x) * 0.1f;
                case "Mouse Y":
                    return (mousePosition.y - previousMouse.y) * 0.1f;
                default:
                    return 0f;
            }
        }

        /// <summary>
        /// Raw and smoothed values are the same here; Unity's GetAxis eases keyboard and joystick
        /// axes over time, while GetAxisRaw returns them unfiltered.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            return buttonName == "Fire1" ? GetMouseButton(0) : GetAxis(buttonName) != 0f;
        }

        /// <summary>
        /// Only Fire1 has a down or up edge here, taken from mouse button 0, and any other name
        /// gives false; Unity resolves every button defined in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Fire1" && GetMouseButtonDown(0);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonName == "Fire1" && GetMouseButtonUp(0);
        }

        #endregion
    }
}
