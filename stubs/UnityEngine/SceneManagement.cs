// Stand-in for UnityEngine.SceneManagement (Unity engine): named scenes built by registered builders, loading and unloading.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        public int handle;
        public string name;
        public int buildIndex;
        public bool isLoaded;
    }

    public struct Scene
    {
        readonly int sceneHandle;

        internal Scene(int handle)
        {
            sceneHandle = handle;
        }

        internal SceneData Data
        {
            get { return SceneManager.ByHandle(sceneHandle); }
        }

        public int handle
        {
            get { return sceneHandle; }
        }

        public string name
        {
            get { return Data?.name; }
        }

        public string path
        {
            // The path is always built as Assets/Scenes/ plus the build-list name plus .unity, and
            // any scene outside that list gives an empty string, whereas Unity reports the scene
            // asset's real location in whatever folder it is in.
            get { return Data == null || Data.buildIndex < 0 ? "" : SceneUtility.GetScenePathByBuildIndex(Data.buildIndex); }
        }

        public int buildIndex
        {
            get { return Data?.buildIndex ?? -1; }
        }

        public bool isLoaded
        {
            get { return Data != null && Data.isLoaded; }
        }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public bool IsValid()
        {
            return Data != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            SceneData data = Data;
            return Engine.objects.FindAll(go => go.sceneData == data && data != null && go.transform.parent == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.sceneHandle == b.sceneHandle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.sceneHandle != b.sceneHandle;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s == this;
        }

        public override int GetHashCode()
        {
            return sceneHandle;
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < Engine.sceneNames.Count ? "Assets/Scenes/" + Engine.sceneNames[buildIndex] + ".unity" : "";
        }

        public static int GetBuildIndexByScenePath(string scenePath)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(scenePath);
            return Engine.sceneNames.IndexOf(name);
        }
    }

    public static class SceneManager
    {
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly Dictionary<int, SceneData> all = new Dictionary<int, SceneData>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static SceneData active;
        static SceneData dontDestroy;
        static int lastHandle;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount
        {
            get { return loaded.Count; }
        }

        public static int sceneCountInBuildSettings
        {
            get { return Engine.sceneNames.Count; }
        }

        internal static SceneData ByHandle(int handle)
        {
            return all.TryGetValue(handle, out SceneData data) ? data : null;
        }

        static Scene ToScene(SceneData data)
        {
            return data == null ? default : new Scene(data.handle);
        }

        static SceneData NewScene(string name)
        {
            SceneData data = new SceneData { handle = ++lastHandle, name = name, buildIndex = Engine.sceneNames.IndexOf(name), isLoaded = true };
            all[data.handle] = data;
            loaded.Add(data);
            return data;
        }

        // The scene new objects go to: the active one, made on first use like Unity's initial empty scene.
        internal static SceneData ActiveData()
        {
            if (active == null)
            {
                active = NewScene("Untitled");
            }
            return active;
        }

        internal static SceneData DontDestroyScene()
        {
            if (dontDestroy == null)
            {
                dontDestroy = new SceneData { handle = ++lastHandle, name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
                all[dontDestroy.handle] = dontDestroy;
            }
            return dontDestroy;
        }

        internal static void MoveToScene(GameObject go, SceneData data)
        {
            if (data == null)
            {
                return;
            }
            go.sceneData = data;
            foreach (Transform child in go.transform.children)
            {
                MoveToScene(child.gameObject, data);
            }
        }

        public static Scene GetActiveScene()
        {
            return ToScene(ActiveData());
        }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = scene.Data;
            if (data == null || !data.isLoaded || data == dontDestroy)
            {
                return false;
            }
            Scene previous = ToScene(active);
            active = data;
            activeSceneChanged?.Invoke(previous, scene);
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            return ToScene(loaded[index]);
        }

        public static Scene GetSceneByName(string name)
        {
            return ToScene(loaded.Find(s => s.name == name));
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            return ToScene(loaded.Find(s => s.buildIndex == buildIndex));
        }

        public static Scene CreateScene(string sceneName)
        {
            // Duplicate names are accepted here, and the new scene takes the build index of a
            // listed scene with the same name; Unity throws when a loaded scene already has that
            // name, and gives a created scene build index -1.
            return ToScene(NewScene(sceneName));
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            // Any parent is dropped first, keeping the world pose, whereas Unity accepts only root
            // objects here and reports an error for a child.
            go.transform.SetParent(null, true);
            MoveToScene(go, scene.Data);
        }

        #region Loading

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Inside a frame the load is queued and runs at the next ProcessPending, but outside
            // one it happens at once; Unity always completes LoadScene on the following frame.
            if (Engine.inFrame)
            {
                AsyncOperation op = LoadSceneAsync(sceneName, mode);
                op.progressValue = 0.9f;
            }
            else
            {
                Load(sceneName, mode);
            }
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(Engine.sceneNames[sceneBuildIndex], mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation();
            op.work = o =>
            {
                if (o.progressValue < 0.9f)
                {
                    o.progressValue = 0.9f;
                    return false;
                }
                if (!o.allowSceneActivation)
                {
                    return false;
                }
                Load(sceneName, mode);
                return true;
            };
            pending.Add(op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return LoadSceneAsync(Engine.sceneNames[sceneBuildIndex], mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData data = scene.Data;
            // The last loaded scene can be unloaded here, which leaves no active scene until
            // ActiveData makes an empty one; Unity does not allow unloading the last loaded scene.
            if (data == null || !data.isLoaded)
            {
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            op.work = o =>
            {
                Unload(data);
                return true;
            };
            pending.Add(op);
            return op;
        }

        public static bool UnloadScene(Scene scene)
        {
            if (scene.Data == null || !scene.Data.isLoaded)
            {
                return false;
            }
            Unload(scene.Data);
            return true;
        }

        public static bool UnloadScene(string sceneName)
        {
            return UnloadScene(GetSceneByName(sceneName));
        }

        // Runs pending async operations in order; one that is held back (allowSceneActivation off) holds those after it.
        internal static void ProcessPending()
        {
            while (pending.Count > 0)
            {
                AsyncOperation op = pending[0];
                if (!op.work(op))
                {
                    return;
                }
                pending.RemoveAt(0);
                op.Finish();
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded.ToArray())
                {
                    Unload(s);
                }
            }
            SceneData data = NewScene(sceneName);
            SceneData previousBuild = Engine.buildScene;
            Engine.buildScene = data;
            Engine.holdMessages++;
            try
            {
                if (Engine.sceneBuilders.TryGetValue(sceneName, out Action build))
                {
                    build();
                }
                else
                {
                    Debug.LogWarning("Scene '" + sceneName + "' has no builder: loaded empty.");
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Engine.holdMessages--;
                Engine.buildScene = previousBuild;
            }
            Scene previous = ToScene(active);
            if (mode == LoadSceneMode.Single || active == null)
            {
                active = data;
            }
            foreach (GameObject root in new Scene(data.handle).GetRootGameObjects())
            {
                Engine.Activate(root);
            }
            if (mode == LoadSceneMode.Single)
            {
                Time.LevelLoaded();
            }
            sceneLoaded?.Invoke(ToScene(data), mode);
            if (active == data)
            {
                activeSceneChanged?.Invoke(previous, ToScene(data));
            }
        }

        static void Unload(SceneData data)
        {
            foreach (GameObject root in new Scene(data.handle).GetRootGameObjects())
            {
                Object.DestroyNow(root);
            }
            foreach (GameObject go in Engine.objects.FindAll(o => o.sceneData == data))
            {
                Object.DestroyNow(go);
            }
            data.isLoaded = false;
            loaded.Remove(data);
            if (active == data)
            {
                active = loaded.Count > 0 ? loaded[0] : null;
            }
            sceneUnloaded?.Invoke(ToScene(data));
        }

        internal static void Clear()
        {
            loaded.Clear();
            all.Clear();
            pending.Clear();
            active = null;
            dontDestroy = null;
        }

        #endregion
    }
}
