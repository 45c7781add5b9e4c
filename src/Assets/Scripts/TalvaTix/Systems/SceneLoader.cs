/*
 * Loads and unloads Unity scenes additively as coroutines, tracking a State, a 0 to 1 Progress
 * value and which LevelInfo is loading or loaded. Initialize must run first: it records the names
 * of the scenes in build settings, and every load is checked against that list. LoadLevel drives
 * Operate, which shows the loading screen, unloads every loaded scene except the whitelisted ones,
 * frees unused assets, then loads the level's sub-scenes and makes the first one active. Nested
 * coroutines are stepped by hand with MoveNext, so each inner yield costs one frame. Observers
 * attached through Attach receive started, update and finished events through one shared handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using System.Linq;
using System.Text;

namespace TalvaTix
{
    [Serializable]
    public class SceneLoader : ExtendedBehavior, ISubject<ProcessUpdateEventArgs>
    {
        /// <summary>
        /// Idle means no load or unload is running; LoadScene waits for Idle before it starts its
        /// own load.
        /// </summary>
        public enum SceneLoaderState
        {
            Idle,
            Loading,
            Unloading
        }
        public SceneLoaderState State { get; private set; }
        /// <summary>
        /// Fraction of the current load or unload batch, from 0 to 1; it is set to 1 when a batch
        /// ends.
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        /// Backs CurrentlyLoadinglevel: the level LoadLevel has started but Operate has not
        /// finished. It is cleared once loading completes.
        /// </summary>
        private LevelInfo _currentlyLoadedLevel;
        /// <summary>
        /// Backs LoadedLevel; it is null while a level is loading, then set to the level that
        /// finished.
        /// </summary>
        private LevelInfo _loadedLevel;

        /// <summary>
        /// Scene names without folder or extension, filled by Initialize; loads of names missing
        /// from this list are refused.
        /// </summary>
        private List<string> _scenesInBuild = new List<string>();

        /// <summary>
        /// Scenes the unload methods skip, so they stay loaded across level changes.
        /// </summary>
        private readonly string[] whiteListedScenes = { "PERSISTENT_SCENE", "UI_SCENE", "AUDIO_SCENE" };

        public LevelInfo CurrentlyLoadinglevel
        {
            get { return _currentlyLoadedLevel; }
            private set { _currentlyLoadedLevel = value; }
        }

        public LevelInfo LoadedLevel
        {
            get { return _loadedLevel; }
            private set { _loadedLevel = value; }
        }

        /// <summary>
        /// Most recent load or unload operation; each async step overwrites it, so only one
        /// operation is tracked at a time.
        /// </summary>
        AsyncOperation _asyncOperation;

        /// <summary>
        /// Multicast delegate of the attached observers; it is null when none are attached, hence
        /// the null check before each raise.
        /// </summary>
        private EventHandler<ProcessUpdateEventArgs> handler;

        public override void Initialize()
        {            
            // Clearing first keeps a repeated Initialize from adding the same names twice.
            _scenesInBuild.Clear();
            // Starts at build index 1, so the scene at index 0 is never added and cannot be loaded
            // through this class.
            for (int i = 1; i < SceneManager.sceneCountInBuildSettings; i++)
            {
                string path = SceneUtility.GetScenePathByBuildIndex(i);
                // Strips the folder and the extension: for "Assets/Scenes/UI_SCENE.unity", slash
                // is 13, the last dot is 22, and Substring(14, 8) gives "UI_SCENE".
                int slash = path.LastIndexOf("/");
                _scenesInBuild.Add(path.Substring(slash + 1, path.LastIndexOf(".") - slash - 1));
            }

            Initialized = true;
        }

        /// <summary>
        /// Starts an asynchronous level change and returns at once; completion is signalled through
        /// the observers and through LoadedLevel.
        /// </summary>
        public bool LoadLevel(LevelInfo levelToLoad)
        {
            // Reference comparison against the configured credits level; the tagged event fires
            // before any scene work begins.
            if (levelToLoad == GlobalGameSettings.Resource.LevelFlow.creditsScene)
            {
                MendelTools.BehaviorRegister.SendTaggedEvent(null, GlobalGameSettings.Resource.eventTagToFireAlwaysWhenLoadingCredits);
            }

            CurrentlyLoadinglevel = levelToLoad;
            // Cleared so that no level reads as loaded until Operate finishes.
            LoadedLevel = null;

            List<string> scenesToLoad = GetScenesFromLevel(levelToLoad);
            // A level with no SubScenes leaves State unchanged and only logs an error.
            if (scenesToLoad != null && scenesToLoad.Count > 0)
            {
                State = SceneLoaderState.Loading;
                StartCoroutine(Operate(scenesToLoad));
            }
            else
            {                
                Debug.LogError(LogText.SystemError("Level has no Scenes to load!"));
            }
            return true;
        }

        //Unload scenes and unload unused assets to free memory, DOES NOT stop gameplay and audio
        public void UnloadGraphicsScenes()
        {
            StartCoroutine(UnloadingGraphicsScenes());
        }

        /// <summary>
        /// Frees memory for the current level's graphics sub-scenes while other scenes keep
        /// running; the loading screen and observers are not involved.
        /// </summary>
        private IEnumerator UnloadingGraphicsScenes()
        {
            State = SceneLoaderState.Unloading;
            Aslog.StartIntervalTimer("UnloadingGraphicsScenes");

            // Reads the level from GameInstance rather than from LoadedLevel.
            LevelInfo loadedLevv = GameInstance.Current.CurrentLevel;
            // Only SubScenes flagged isGraphicsScene are picked; whitelisted names are still
            // skipped inside UnloadScenesAsync.
            List<SubScene> graphicsScenesToUnLoad = loadedLevv.SubScenes.Where(x => x.isGraphicsScene).ToList();
            List<string> graphicsScenesToUnLoadNames = graphicsScenesToUnLoad.Select(x => x.Name).ToList();

            StringBuilder sb = new StringBuilder("UnloadingGraphicsScenes called, going to unload graphics scenes:\n");
            foreach (var scene in graphicsScenesToUnLoadNames)
            {
                sb.AppendLine(scene);
            }
            Debug.Log(sb.ToString());

            Aslog.TimerInterval("Init", "UnloadingGraphicsScenes");
            IEnumerator unloadProcess = UnloadScenesAsync(graphicsScenesToUnLoadNames);            
            // Steps the inner coroutine by hand: each of its yields becomes one frame here, and
            // the values it yields are discarded.
            while (unloadProcess.MoveNext())
                yield return null;

            Aslog.TimerInterval("scenes", "UnloadingGraphicsScenes");
            // Unloading scenes leaves their assets in memory; UnloadUnusedAssets releases the ones
            // no longer referenced.
            AsyncOperation unloadingUnusedOP = Resources.UnloadUnusedAssets();
            while (unloadingUnusedOP.isDone == false)
            {
                yield return null;
            }
            // State returns to Idle only after the assets are freed, so LoadScene keeps waiting
            // until then.
            State = SceneLoaderState.Idle;
            Aslog.TimerInterval("UnloadUnusedAssets", "UnloadingGraphicsScenes");
            Aslog.StopIntervalTimer(true, "UnloadingGraphicsScenes");
        }

        /// <summary>
        /// Public single-scene additive load, meant to run as a coroutine: it waits for any other
        /// operation, loads the scene, then sets State to Idle.
        /// </summary>
        public IEnumerator LoadScene(string sceneName)
        {
            if (_scenesInBuild.Contains(sceneName))
            {
                // The wait is counted in frames: 1000 frames is about 16 seconds at 60 fps, and
                // after that the load goes ahead anyway.
                int timeoutCount = 1000;
                while(State != SceneLoaderState.Idle)
                {                    
                    if (timeoutCount > 0)
                    {
                        timeoutCount--;
                        yield return null;
                    }
                    else
                    {
                        Debug.LogError(LogText.SystemError("LoadScene timeout, Sceneloader possibly stuck"));
                        break;
                    }
                }
                State = SceneLoaderState.Loading;
                IEnumerator loadOperation = LoadSceneAsync(sceneName);
                while (loadOperation.MoveNext())
                    yield return null;
            }
            else
            {
                // Names not found by Initialize are rejected; State is still set to Idle below.
                Debug.LogError(LogText.SystemError(sceneName + " missing from build settings. Skipping..", true));
                yield return null;
            }
            State = SceneLoaderState.Idle;
        }

        /// <summary>
        /// Full level change: show the loading screen, unload everything, free assets, load the new
        /// scenes, then swap the level references.
        /// </summary>
        private IEnumerator Operate(List<string> scenesToLoad)
        {
            // A level load resets the restart count, while ReloadScene increments it.
            if (MendelAnalytics.instance != null)
                MendelAnalytics.instance.ResetRestartCOunt();

            if (handler != null)
                handler(this,ProcessUpdateEventArgs.ProcessStarted());

            MendelTools.LoadingScreen.Show();
            // Waits until the loading screen fully covers the view before any scene is unloaded.
            while (MendelTools.LoadingScreen.visibilityState != LoadingScreenState.FullyVisible)
                yield return null;

            // Includes the whitelisted scenes; UnloadScenesAsync filters them out.
            List<string> scenesToUnload = GetLoadedScenes();

            IEnumerator unloadProcess = UnloadScenesAsync(scenesToUnload);
            while (unloadProcess.MoveNext())
                yield return null;
            // Each bare yield adds one frame between stages.
            yield return null;

            AsyncOperation unloadingUnusedOP = Resources.UnloadUnusedAssets();
            while (unloadingUnusedOP.isDone == false)
            {
                yield return null;
            }
            yield return null;

            IEnumerator loadProcess = LoadScenesAsync(scenesToLoad);
            while (loadProcess.MoveNext())
                yield return null;
            yield return null;

            // The level references are swapped only after every scene has loaded, and before
            // observers receive ProcessFinished.
            LoadedLevel = CurrentlyLoadinglevel;
            CurrentlyLoadinglevel = null;

            if (handler != null)
                handler(this, ProcessUpdateEventArgs.ProcessFinished());
            State = SceneLoaderState.Idle;
        }

        /// <summary>
        /// Loads one scene and writes only Progress, with no observer updates. Used by LoadScene
        /// and ReloadScene.
        /// </summary>
        private IEnumerator LoadSceneAsync(string sceneName)
        {
            if (_scenesInBuild.Contains(sceneName))
            {
                if (!IsSceneLoaded(sceneName))
                {
                    State = SceneLoaderState.Loading;
                    _asyncOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
                    // Unity holds progress at 0.9 while activation is disallowed; activation is
                    // allowed once 0.9 is reached, which lets the operation finish.
                    _asyncOperation.allowSceneActivation = false;
                    while (_asyncOperation.isDone == false)
                    {
                        if (_asyncOperation.progress >= 0.9f)
                        {
                            _asyncOperation.allowSceneActivation = true;
                            yield return null;
                        }
                        Progress = _asyncOperation.progress;
                        yield return null;
                    }
                    Debug.Log(LogText.System("Loaded : " + sceneName));
                }
                else
                {
                    Debug.Log(LogText.System("Scene : " + sceneName + " was already loaded."));
                }
            }
            else
            {
                Debug.LogError(LogText.SystemError(sceneName + " missing from build settings."));
                yield return null;
            }
        }

        /// <summary>
        /// Unloads and reloads one scene behind the loading screen, counting it as a restart.
        /// </summary>
        public IEnumerator ReloadScene(string sceneName, bool setActiveScene = false)
        {
            if (MendelAnalytics.instance != null)
                MendelAnalytics.instance.IncrementRestartCount();

            if (handler != null)
                handler(this, ProcessUpdateEventArgs.ProcessStarted());

            MendelTools.LoadingScreen.Show();
            while (MendelTools.LoadingScreen.visibilityState != LoadingScreenState.FullyVisible)
                yield return null;

            IEnumerator unloadProcess = UnloadSceneAsync(sceneName);
            while (unloadProcess.MoveNext())
                yield return null;
            // Two extra frames pass after unloading before the reload starts.
            yield return null;
            yield return null;

            IEnumerator loadProcess = LoadSceneAsync(sceneName);
            while (loadProcess.MoveNext())
                yield return null;
            yield return null;

            // This is optional because LoadSceneAsync, unlike LoadScenesAsync, never sets the
            // active scene.
            if (setActiveScene)
                SetActiveScene(sceneName);

            // LoadedLevel changes only if a LoadLevel was pending; otherwise it keeps its value.
            if (CurrentlyLoadinglevel != null)
                LoadedLevel = CurrentlyLoadinglevel;
            CurrentlyLoadinglevel = null;

            if (handler != null)
                handler(this, ProcessUpdateEventArgs.ProcessFinished());

            State = SceneLoaderState.Idle;
        }

        /// <summary>
        /// Loads each named scene additively in list order and reports combined progress to
        /// observers; it does not return State to Idle, which is left to the callers.
        /// </summary>
        private IEnumerator LoadScenesAsync(List<string> scenesToLoad)
        {
            Debug.Log(LogText.System("Started loading levels:  " + LogSceneList(scenesToLoad)), this);
            Progress = 0;
            State = SceneLoaderState.Loading;

            for (int i = 0; i < scenesToLoad.Count; i++)
            {
                string sceneName = scenesToLoad[i];

                // Empty, unknown and already loaded entries are skipped, but they still count in
                // the progress denominator.
                if (string.IsNullOrEmpty(sceneName))
                {
                    Debug.LogError(LogText.System("Scenes list entry " + i + " is null or empty"), this);
                    continue;
                }

                if (!_scenesInBuild.Contains(sceneName))
                {
                    Debug.LogError(LogText.SystemError(sceneName + " missing from build settings. Skipping..", true));
                    continue;
                }

                if (!IsSceneLoaded(sceneName))
                {
                    _asyncOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
                    if (_asyncOperation == null)
                    {
                        Debug.LogError(LogText.SystemError("unable to load scene: \"" + sceneName + "\" because SceneManager.UnloadSceneAsync returned null"), this);
                        continue;
                    }

                    _asyncOperation.allowSceneActivation = false;
                    while (_asyncOperation.isDone == false)
                    {
                        if (_asyncOperation.progress >= 0.9f)
                        {
                            _asyncOperation.allowSceneActivation = true;
                        }

                        // Each scene takes an equal share: with 3 scenes, the second one (i = 1)
                        // at 0.5 gives (0.5 + 1) / 3 = 0.5.
                        Progress = (_asyncOperation.progress + i) / scenesToLoad.Count;

                        if (handler != null)
                            handler(this, ProcessUpdateEventArgs.ProcessUpdate(Progress, sceneName));

                        // wait
                        yield return null;
                    }

                    Debug.Log(LogText.System("Loaded : " + sceneName));
                    // The first entry becomes the active scene only if this call loaded it; an
                    // entry that was already loaded is not made active.
                    if (i == 0)
                        SetActiveScene(sceneName);
                }
                else
                {
                    Debug.Log(LogText.System("Scene : " + sceneName + " was already loaded."));
                }
            }
            
            // Set to 1 even when every entry was skipped, so observers always get a final
            // full-progress update.
            Progress = 1f;
            if (handler != null)
                handler(this, ProcessUpdateEventArgs.ProcessUpdate(Progress, "All Done"));
        }

        /// <summary>
        /// Unloads each named scene that is loaded and not whitelisted, reporting combined progress
        /// the same way LoadScenesAsync does.
        /// </summary>
        private IEnumerator UnloadScenesAsync(List<string> scenesToUnload)
        {
            Debug.Log(LogText.System("Started unloading scenes"), this);
            Progress = 0;
            State = SceneLoaderState.Unloading;

            for (int i = 0; i < scenesToUnload.Count; i++)
            {
                string sceneName = scenesToUnload[i];

                if (string.IsNullOrEmpty(sceneName))
                {
                    Debug.LogError(LogText.SystemError("Scenes list entry " + i + " is null or empty"), this);
                    continue;
                }

                // Whitelisted scenes are skipped without a log message.
                if (IsSceneWhiteListed(sceneName))
                    continue;

                if (IsSceneLoaded(sceneName))
                {
                    _asyncOperation = SceneManager.UnloadSceneAsync(sceneName);
                    if (_asyncOperation == null)
                    {
                        Debug.LogError(LogText.SystemError("unable to unload scene  \"" + sceneName + "\" because SceneManager.UnloadSceneAsync returned null"), this);
                        continue;
                    }
                    _asyncOperation.allowSceneActivation = false;
                    while (_asyncOperation.isDone == false)
                    {
                        if (_asyncOperation.progress >= 0.9f)
                        {
                            _asyncOperation.allowSceneActivation = true;
                        }

                        // Uses the same equal-share formula as loading, so skipped entries still
                        // take up their share.
                        Progress = (_asyncOperation.progress + i) / scenesToUnload.Count;

                        if (handler != null)
                            handler(this, ProcessUpdateEventArgs.ProcessUpdate(Progress, "Preparing"));

                        // wait
                        yield return null;
                    }
                }
                Debug.Log(LogText.System("Unloaded : " + sceneName), this);
            }
            Progress = 1f;
            State = SceneLoaderState.Unloading;
        }

        /// <summary>
        /// Unloads a single scene; empty or whitelisted names, and scenes that are not loaded, end
        /// without unloading anything.
        /// </summary>
        private IEnumerator UnloadSceneAsync(string sceneName)
        {
            State = SceneLoaderState.Unloading;
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError(LogText.SystemError("Scene name is null"), this);
                yield return null;
            }
            else if (IsSceneWhiteListed(sceneName))
            {
                Debug.LogError(LogText.SystemError("Scene name is null"), this);
                yield return null;
            }
            else if (IsSceneLoaded(sceneName))
            {
                _asyncOperation = SceneManager.UnloadSceneAsync(sceneName);
                if (_asyncOperation != null)
                {
                    _asyncOperation.allowSceneActivation = false;
                    while (_asyncOperation.isDone == false)
                    {
                        if (_asyncOperation.progress >= 0.9f)
                        {
                            _asyncOperation.allowSceneActivation = true;
                        }
                        // Reports the current Progress, which this method does not update.
                        if (handler != null)
                            handler(this, ProcessUpdateEventArgs.ProcessUpdate(Progress, "Preparing"));
                        // wait
                        yield return null;
                    }
                }
                else
                {
                    Debug.LogError(LogText.SystemError("unable to unload scene  \"" + sceneName + "\" because SceneManager.UnloadSceneAsync returned null"), this);
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Makes a loaded scene the one that receives newly created objects and supplies lighting
        /// settings; a name that is not loaded only logs an error.
        /// </summary>
        private void SetActiveScene(string selectedScene)
        {
            if (IsSceneLoaded(selectedScene))
            {
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(selectedScene));
                Debug.Log(LogText.System("Setting " + selectedScene + " as active scene"), this);
            }
            else
            {
                Debug.LogError(LogText.System("No such scene loaded"), this);
            }
        }

        /// <summary>
        /// Formats the names as "[A][B]" for the load log.
        /// </summary>
        private string LogSceneList(List<string> scenesToLoad)
        {
            string list = string.Empty;
            for (int i = 0; i < scenesToLoad.Count; i++)
            {
                list += "[" + scenesToLoad[i] + "]";
            }
            return list;
        }

        /// <summary>
        /// Static check across all currently loaded scenes, matching by name and requiring a valid
        /// scene.
        /// </summary>
        public static bool IsSceneLoaded(string sceneName)
        {
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                if (scene.name == sceneName && scene.IsValid())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Names of every currently loaded scene, in SceneManager order, whitelisted ones included.
        /// </summary>
        public List<string> GetLoadedScenes()
        {
            List<string> loadedScenes = new List<string>();
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                loadedScenes.Add(scene.name);
            }
            return loadedScenes;
        }

        /// <summary>
        /// Keeps the SubScenes order, so the first sub-scene is the one LoadScenesAsync makes
        /// active.
        /// </summary>
        public List<string> GetScenesFromLevel(LevelInfo level)
        {
            List<string> scenesToLoad = new List<string>();
            for (int i = 0; i < level.SubScenes.Count; i++)
            {
                scenesToLoad.Add(level.SubScenes[i].Name);
            }
            return scenesToLoad;
        }

        /// <summary>
        /// Exact, case-sensitive name match against whiteListedScenes.
        /// </summary>
        public bool IsSceneWhiteListed(string sceneName)
        {
            for (int i = 0; i < whiteListedScenes.Length; i++)
            {
                if (whiteListedScenes[i] == sceneName)
                    return true;
            }
            return false;
        }

        public void Attach(IObserver<ProcessUpdateEventArgs> observer)
        {
            // Removing first means attaching the same observer twice still leaves only one
            // subscription.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
        }

        public void Detach(IObserver<ProcessUpdateEventArgs> observer)
        {
            // Removing an observer that is not attached has no effect.
            handler -= observer.HandleEvent;
        }
    }
}
