// Stand-in for the Unity engine's player loop: registrations, frames, message dispatch by reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameStep = 1f / 30f;
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", Application.companyName, Application.productName);
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static int holdMessages;
        internal static bool buildingAsset;
        internal static bool inFrame;
        internal static SceneData buildScene;
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<Type, MethodInfo>[] messageCache = new Dictionary<Type, MethodInfo>[16];

        public static void RegisterScene(string name, Action build)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            sceneBuilders[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 0.0001f);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            inFrame = true;
            Time.Advance(FrameStep);
            Input.BeginFrame();
            SceneManager.ProcessPending();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 0.00001f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast(Msg.FixedUpdate, null, true);
                Physics.SimulateTriggers();
                Coroutines.Step(Coroutines.When.FixedUpdate);
                Time.inFixedStep = false;
            }
            Broadcast(Msg.Update, null, true);
            Coroutines.Step(Coroutines.When.Update);
            Broadcast(Msg.LateUpdate, null, true);
            // End-of-frame coroutines resume straight after LateUpdate, since nothing is rendered
            // here; in Unity they run after the frame has been rendered.
            Coroutines.Step(Coroutines.When.EndOfFrame);
            ProcessDestroyQueue();
            Input.EndFrame();
            inFrame = false;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            Coroutines.Clear();
            SceneManager.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            QuitRequested = false;
            holdMessages = 0;
            buildingAsset = false;
            buildScene = null;
        }

        internal enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnTriggerEnter, OnTriggerExit, OnApplicationQuit }

        internal static MethodInfo FindMessage(Type type, Msg msg)
        {
            Dictionary<Type, MethodInfo> cache = messageCache[(int)msg] ??= new Dictionary<Type, MethodInfo>();
            if (cache.TryGetValue(type, out MethodInfo found))
            {
                return found;
            }
            string name = msg.ToString();
            int args = msg == Msg.OnTriggerEnter || msg == Msg.OnTriggerExit ? 1 : 0;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[type] = found;
            return found;
        }

        // Calls a message on one component, catching and logging what it throws like Unity does.
        internal static void Send(Component c, Msg msg, object arg = null)
        {
            MethodInfo m = FindMessage(c.GetType(), msg);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
                // Any message method returning an IEnumerator is started as a coroutine here,
                // Awake and per-frame messages included; in Unity, Start is among the few messages
                // that can be coroutines and Awake cannot.
                if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e, c);
            }
        }

        internal static bool IsLive(GameObject go)
        {
            return go.sceneData != null && holdMessages == 0 && !go.destroyed;
        }

        internal static bool Ticks(Component c)
        {
            return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        // Sends a per-frame message to every live, active, enabled component (Start first when due).
        internal static void Broadcast(Msg msg, object arg, bool withStart)
        {
            GameObject[] snapshot = objects.ToArray();
            foreach (GameObject go in snapshot)
            {
                if (go.destroyed || go.sceneData == null || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!Ticks(c))
                    {
                        continue;
                    }
                    // Start runs just before this component's first tick, so earlier components
                    // may already have had FixedUpdate or Update this frame; in Unity, the Starts
                    // of scripts present at the frame's start all run before that frame's first
                    // FixedUpdate or Update.
                    if (withStart && !c.started)
                    {
                        c.started = true;
                        Send(c, Msg.Start);
                        if (!Ticks(c))
                        {
                            continue;
                        }
                    }
                    Send(c, msg, arg);
                }
            }
        }

        // Awake and OnEnable for the components of an object tree that is (now) active in a loaded scene.
        internal static void Activate(GameObject root)
        {
            if (!IsLive(root) || !root.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in root.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, Msg.Awake);
                }
                if (!c.enableSent && !c.destroyed && root.activeInHierarchy && (!(c is Behaviour b) || b.enabled))
                {
                    c.enableSent = true;
                    Send(c, Msg.OnEnable);
                }
            }
            foreach (Transform child in root.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        // OnDisable for the components of an object tree that stops being active; its coroutines stop.
        internal static void Deactivate(GameObject root)
        {
            foreach (Component c in root.components.ToArray())
            {
                if (c.enableSent)
                {
                    c.enableSent = false;
                    Send(c, Msg.OnDisable);
                }
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                }
            }
            foreach (Transform child in root.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add((obj, Time.time + delay));
        }

        static void ProcessDestroyQueue()
        {
            List<(Object obj, float time)> due = destroyQueue.FindAll(d => d.time <= Time.time + 0.00001f);
            destroyQueue.RemoveAll(d => d.time <= Time.time + 0.00001f);
            foreach ((Object obj, float time) d in due)
            {
                Object.DestroyNow(d.obj);
            }
        }

        internal static void SendToAll(Msg msg)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.sceneData != null && !go.destroyed)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c.awoken)
                        {
                            Send(c, msg);
                        }
                    }
                }
            }
        }
    }
}
