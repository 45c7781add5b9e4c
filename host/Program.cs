// The start of the game: does the Unity engine's part (see README.md): registers the scenes and prefabs
// that the game loads by name, loads the first scene, runs frames and passes typed commands on as input.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Runs the game from standard input. Each line is a typed command that becomes taps, drags,
    /// gestures, keys or debug-console input, followed by engine frames. Some commands instead
    /// print what the screen or an object shows.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A command-line argument takes precedence over GAME_DATA_PATH. If both are missing,
            // data is null and Boot keeps the default data folder.
            string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            Boot(data);
            string line;
            // The loop ends on any of three things: the engine asking to quit, the end of input
            // (ReadLine returns null), or a "quit" command.
            while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
            {
                if (!Run(line))
                    break;
            }
            Application.Quit();
            return 0;
        }

        /// <summary>Registers the builders and loads the first scene; data is the persistent data folder (null: the default).</summary>
        public static void Boot(string data)
        {
            // A null or empty path keeps Engine.PersistentDataPath as it is. A given folder is
            // created first, which does nothing if it already exists.
            if (!string.IsNullOrEmpty(data))
            {
                Directory.CreateDirectory(data);
                Engine.PersistentDataPath = data;
            }
            // A GAME_SEED that parses as an integer seeds Unity's Random, so runs with the same
            // seed and the same commands draw the same random values. A missing or non-numeric
            // seed leaves the default seeding.
            if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed))
                UnityEngine.Random.InitState(seed);
            // The builders must be registered before LoadScene, because the scene is loaded by its
            // registered name, Scenes.First ("PRELOADER").
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            // One frame runs before the first command is read.
            Engine.Frame();
        }

        /// <summary>Runs one typed command; false on quit.</summary>
        public static bool Run(string line)
        {
            // The line splits into at most two parts: the command word and the rest as typed,
            // which may contain spaces. For example, "tap UI_SCENE/Canvas/Pause/ResumeButton"
            // gives "tap" and the path. An empty or blank line yields no words and does nothing.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap":
                    Tap(Find(rest));
                    break;
                case "drag":
                    // Drag splits its points on spaces, so an object whose path contains a space,
                    // such as "Main Camera", cannot be one of them. A tap can name it, because tap
                    // takes the whole rest as one path.
                    Drag(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Find).ToList());
                    break;
                case "swipe2":
                case "pinch":
                case "mousedrag":
                    // Numbers are parsed with the invariant culture, so "0.5" reads the same under
                    // any system locale.
                    Gesture(words[0], rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
                    break;
                case "key":
                    Input.InjectKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    Engine.Frame();
                    break;
                case "console":
                    ConsoleCommand(rest);
                    break;
                case "slide":
                    Slide(rest);
                    break;
                case "wait":
                    Engine.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    System.Console.WriteLine(Show(rest));
                    break;
                case "pose":
                    System.Console.WriteLine(Pose(Find(rest)));
                    break;
                case "quit":
                    return false;
                default:
                    System.Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>The object at a hierarchy path "Scene/Root/Child" (the scene part may be left out).</summary>
        public static GameObject Find(string path)
        {
            // The path is tried against every loaded scene in load order, and the first match
            // wins. A leading part equal to a scene's name is stripped. For
            // "UI_SCENE/Canvas/Pause", the root "Canvas" is found and Transform.Find("Pause") is
            // called on it. Without the scene part, "Canvas/Pause" returns the first scene's
            // Canvas that has a Pause child.
            string[] parts = path.Split('/');
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                bool named = parts[0] == scene.name;
                // A path that names only a scene returns null here without printing the "no
                // object" message. Show handles bare scene names itself.
                if (named && parts.Length == 1)
                    return null;
                string[] rest = named ? parts.Skip(1).ToArray() : parts;
                foreach (GameObject root in scene.GetRootGameObjects())
                {
                    if (root.name != rest[0])
                        continue;
                    Transform t = rest.Length == 1 ? root.transform : root.transform.Find(string.Join("/", rest.Skip(1)));
                    if (t != null)
                        return t.gameObject;
                }
            }
            System.Console.WriteLine("no object at " + path);
            return null;
        }

        static bool IsUI(GameObject go)
        {
            // An object counts as UI if a click handler sits on it or on a parent, or if it has a
            // RectTransform. UI objects get an event-system click; world objects get a touch at
            // their screen position.
            return go.GetComponentInParent<IPointerClickHandler>() != null || go.GetComponent<RectTransform>() != null;
        }

        public static void Tap(GameObject go)
        {
            if (go == null)
                return;
            if (IsUI(go))
            {
                EventSystem.SimulateClick(go);
                Engine.Frame();
                return;
            }
            Vector2 at = ScreenPoint(go);
            // A tap is a Began touch and an Ended touch at the same point, each followed by its
            // own frame, so the two phases arrive in separate frames.
            Input.InjectTouch(at, TouchPhase.Began);
            Engine.Frame();
            Input.InjectTouch(at, TouchPhase.Ended);
            Engine.Frame();
        }

        public static void Drag(List<GameObject> through)
        {
            // A single null in the list cancels the whole drag. Find has already printed which
            // path failed.
            if (through.Count == 0 || through.Any(g => g == null))
                return;
            Vector2 last = ScreenPoint(through[0]);
            Input.InjectTouch(last, TouchPhase.Began);
            Engine.Frame();
            foreach (GameObject go in through.Skip(1))
            {
                Vector2 to = ScreenPoint(go);
                // Each leg takes five Moved frames at fractions 0.2 through 1.0. From (0,0) to
                // (100,0), the touch goes to 20, 40, 60, 80 and 100. The leg's end becomes the
                // start of the next leg.
                for (int i = 1; i <= 5; i++)
                {
                    Input.InjectTouch(Vector2.Lerp(last, to, i / 5f), TouchPhase.Moved);
                    Engine.Frame();
                }
                last = to;
            }
            Input.InjectTouch(last, TouchPhase.Ended);
            Engine.Frame();
        }

        // Gestures at the screen's centre, in fractions of the screen: "swipe2 DX DY" two fingers moved together, "pinch FACTOR" two
        // fingers spread (above 1) or brought together, "mousedrag DX DY" the mouse moved with its button held.
        static void Gesture(string name, float[] a)
        {
            Vector2 size = new Vector2(Screen.width, Screen.height), centre = size * 0.5f, gap = new Vector2(Screen.width * 0.1f, 0f);
            Vector2 move = name == "pinch" ? Vector2.zero : new Vector2(a[0] * size.x, a[1] * size.y);
            Vector2 spread = name == "pinch" ? gap * (a[0] - 1f) : Vector2.zero;
            // Seven frames: i=0 Begins, i=1–5 Move, i=6 Ends. The progress f=clamp01((i-1)/4) runs
            // 0, 0, 0.25, 0.5, 0.75, 1, 1. For "pinch 2", spread equals gap, so the fingers move
            // from ±10% of the width to ±20%, doubling their distance. For "pinch 0.5", spread is
            // -0.5·gap and they end at ±5%.
            for (int i = 0; i <= 6; i++)
            {
                float f = Mathf.Clamp01((i - 1) / 4f);
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == 6 ? TouchPhase.Ended : TouchPhase.Moved;
                if (name == "mousedrag")
                {
                    // The mouse button stays held for i below 6 and is released on the last frame.
                    Input.InjectMouse(centre + move * f, i < 6);
                }
                else
                {
                    Input.InjectTouch(centre - gap - spread * f + move * f, phase, 0);
                    Input.InjectTouch(centre + gap + spread * f + move * f, phase, 1);
                }
                Engine.Frame();
            }
        }

        /// <summary>A drag of a slider's handle to that value: "slide PATH VALUE".</summary>
        static void Slide(string rest)
        {
            // The value is taken after the last space, so the path itself may contain spaces.
            int space = rest.LastIndexOf(' ');
            GameObject go = Find(rest.Substring(0, space));
            if (go == null)
                return;
            // Setting the value directly raises the slider's onValueChanged listeners, such as the
            // volume setters wired in Scenes.Slide. No handle is actually moved.
            go.GetComponent<UnityEngine.UI.Slider>().value = float.Parse(rest.Substring(space + 1), System.Globalization.CultureInfo.InvariantCulture);
            Engine.Frame();
        }

        static Vector2 ScreenPoint(GameObject go)
        {
            Camera cam = Camera.main;
            // WorldToScreenPoint's depth is dropped. With no main camera, every world object maps
            // to (0,0).
            return cam == null ? Vector2.zero : (Vector2)cam.WorldToScreenPoint(go.transform.position);
        }

        static void ConsoleCommand(string text)
        {
            var console = MendelTools.DebugConsole;
            if (console == null)
                return;
            // The console is shown and a frame runs before checking Visible. If the console stays
            // hidden, nothing is typed and the command is reported as disabled.
            console.Show();
            Engine.Frame();
            if (!console.Visible)
            {
                System.Console.WriteLine("the debug console is disabled");
                return;
            }
            console.commandField.text = text;
            // Invoking onEndEdit stands in for the player pressing enter. DebugConsoleCalls wires
            // that event to the console's SubmitCommand.
            console.commandField.onEndEdit.Invoke(text);
            Engine.Frame();
        }

        /// <summary>Where an object is and how it turns (and a camera's zoom, a sprite's colour, a light's on/off): "pose PATH".</summary>
        public static string Pose(GameObject go)
        {
            if (go == null)
                return "";
            Camera cam = go.GetComponent<Camera>();
            // An orthographic camera reports its size; a perspective camera reports its field of
            // view. Both use two decimals.
            string zoom = cam == null ? "" : cam.orthographic ? " size " + cam.orthographicSize.ToString("0.00") : " fov " + cam.fieldOfView.ToString("0.00");
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            string color = sprite == null ? "" : " color " + sprite.color;
            Light light = go.GetComponent<Light>();
            // A light counts as on only if the component is enabled and its object is active in
            // the hierarchy. An enabled light under an inactive parent reads "light off".
            string lit = light == null ? "" : light.enabled && go.activeInHierarchy ? " light on" : " light off";
            return go.name + " at " + go.transform.position + " turned " + go.transform.eulerAngles + zoom + color + lit;
        }

        /// <summary>The texts of the active Text components under an object: what the screen says.</summary>
        public static string Show(string path)
        {
            Scene scene = SceneManager.GetSceneByName(path);
            // A loaded scene's name lists all of that scene's roots. Any other text is treated as
            // an object path through Find, and a failed lookup's null is filtered out below.
            var roots = scene.IsValid() ? scene.GetRootGameObjects() : new[] { Find(path) };
            var sb = new StringBuilder();
            // GetComponentsInChildren without includeInactive skips inactive objects, so hidden
            // menus built with active=false add nothing.
            foreach (var text in roots.Where(r => r != null).SelectMany(r => r.GetComponentsInChildren<UnityEngine.UI.Text>()))
            {
                // A Text under any CanvasGroup with alpha 0 is treated as not on screen. This
                // matches the alpha that MenuViewClips sets while a view is hidden.
                bool faded = text.GetComponentsInParent<CanvasGroup>().Any(g => g.alpha <= 0f);
                if (text.enabled && !faded && !string.IsNullOrEmpty(text.text))
                    sb.AppendLine(text.name + ": " + text.text);
            }
            return sb.ToString().TrimEnd();
        }
    }
}
