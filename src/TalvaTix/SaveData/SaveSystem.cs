/*
 * Saves and restores game progress in a Unity scene: player settings go to a JSON file, and
 * per-level game states are kept in profile objects. Saving builds a MendelLevelState snapshot
 * from the global subsystems, adds the Articy global variables, and hands the result to the
 * current profile. Checkpoint saves also fire on their own a couple of frames after actor events
 * or completed required objectives. Loading runs one coroutine that switches or reloads the scene,
 * waits for an initialized GameInstance, restores the Articy variables, then pushes each saved
 * record onto the behaviour registered under its GUID. Attached observers get started and finished
 * loading events around that coroutine, and static flags shared with the debug console change what
 * a save includes and where a load reads from.
 */
using System;
namespace TalvaTix.SaveData
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Articy.Unity;
    using Newtonsoft.Json;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Debug = UnityEngine.Debug;

    /// <summary>
    /// Unity component that is both the subject for save and load events and an observer of actor
    /// and objective events; its console commands exist only after Initialize has run.
    /// </summary>
    public class SaveSystem : ExtendedBehavior, ISubject <SaveSystemEventArgs>, IObserver <ActorEventArgs>,
      IObserver <LevelObjectiveEventArgs>
    {
        /// <summary>
        /// Backing list for ProgressList, holding one profile for each slot that LoadAllProfiles
        /// loaded without an exception; a slot whose load threw is absent, so later entries shift
        /// down.
        /// </summary>
        private List <MendelGameProfile> _progressList = new List <MendelGameProfile>();
        public const int SERIALIZER_CURRENT_VERSION = 1;
        /// <summary>
        /// Set by DSave for the length of one debug save; GetLevelState copies the ActorDebugGUI
        /// history only when this and bigDSave are both true.
        /// </summary>
        public static bool                                         dSave;
        /// <summary>
        /// Second gate for the ActorDebugGUI history; DSave sets it per platform and puts it back
        /// to true afterwards, and Update clears it before a timed save.
        /// </summary>
        public static bool bigDSave = true;
        /// <summary>
        /// Raised by Update before a timed save and cleared when DSave finishes; nothing in this
        /// class reads it.
        /// </summary>
        public static bool                                         autoDSave;
        /// <summary>
        /// When true, LoadCheckpoint reads the state from the path stored under the lastdsavepath
        /// PlayerPrefs key instead of the profile's previous saved state.
        /// </summary>
        public static bool                                         dLoad;
        /// <summary>
        /// Multicast delegate of attached observers; the load coroutine fires it with
        /// StartedLoading and FinishedLoading.
        /// </summary>
        private       EventHandler <SaveSystemEventArgs>           handler;

        /// <summary>
        /// Seconds left before Update's next timed debug save; it counts down by frame delta time
        /// and is reset to 10.
        /// </summary>
        private float timeTillDSave = 10f;

        /// <summary>
        /// Gets a value indicating whether save loading is currently active.
        /// </summary>
        public bool SaveLoadInProgress { get; private set; }

        /// <summary>
        /// Gets a value indicating whether game state has been applied.
        /// </summary>
        public bool GameStateApplied { get; private set; }

        /// <summary>
        /// Settings read from or created for PlayerData.txt; set by LoadPlayerData or
        /// CreateNewPlayerData and nulled by NukeAllSaveData.
        /// </summary>
        public MendelPlayerData PlayerData { get; private set; }

        /// <summary>
        /// Gets the current profile.
        /// </summary>
        public MendelGameProfile CurrentProfile { get; private set; }

        /// <summary>
        /// Serializes PlayerData to JSON and writes it to PlayerData.txt under the save directory;
        /// a failed write is only logged, and nothing is thrown or retried.
        /// </summary>
        public void SavePlayerData()
        {
            string playerDataPath = TalvaTix.Utilities.SaveUtilities.GetSaveDirectoryPath() + "PlayerData.txt";
            string playerDataJson = TalvaTix.Utilities.SaveUtilities.SerializeObjectToJSON(this.PlayerData);
            if (Utilities.SaveUtilities.SaveJSONString(playerDataPath, playerDataJson))
            {
                UnityEngine.Debug.Log(LogText.SaveSystem("Saved player data to " + playerDataPath));
            }
            else
            {
                UnityEngine.Debug.Log(LogText.SaveSystemError("Failed to save player data"));
            }
        }

        /// <summary>
        /// Loads up player data from the persistent datapath.
        /// </summary>
        public MendelPlayerData LoadPlayerData()
        {
            // The outer catch covers path building and file checks; if one of them throws, the
            // error is logged and whatever PlayerData already held, possibly null, is returned.
            try
            {
                string playerDataPath = TalvaTix.Utilities.SaveUtilities.GetSaveDirectoryPath() + "PlayerData.txt";
                // Each fallback path below ends in CreateNewPlayerData, which also writes the new
                // data to disk, so a missing or unreadable file is replaced rather than left in
                // place.
                if (!File.Exists(playerDataPath))
                {
                    // No saved player data, create new player data

                    UnityEngine.Debug.Log(LogText.System("No saved player data found, creating.."));
                    this.CreateNewPlayerData();
                }
                else
                {
                    // Load saved player data
                    string playerDataJson = string.Empty;
                    if (TalvaTix.Utilities.SaveUtilities.LoadJSONString(playerDataPath, out playerDataJson))
                    {
                        try
                        {
                            // If the file holds the JSON literal null, deserialization yields null
                            // and the GameSettings access throws, so the catch below replaces it
                            // with fresh data.
                            this.PlayerData = JsonConvert.DeserializeObject <MendelPlayerData>(playerDataJson);
                            // A file without a settings object deserializes with null
                            // GameSettings; a default instance keeps callers from reading null
                            // there.
                            if (this.PlayerData.GameSettings == null)
                            {
                                PlayerData.GameSettings = new GameSettings();
                            }

                            UnityEngine.Debug.Log(LogText.System("Loaded player data. \n data: " + playerDataJson + " \n path = " + playerDataPath));
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.Log(LogText.System("exception loading player data  \n path \"" + playerDataPath + "\" exception : " + e.Message));
                            this.CreateNewPlayerData();
                        }
                    }
                    else
                    {
                        Debug.Log(LogText.System("Something went wrong loading player data path = \"" + playerDataPath + "\""));
                        this.CreateNewPlayerData();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("LoadPlayerData resulted in error" + e.Message);
            }
            return this.PlayerData;
        }

        /// <summary>
        /// Only swaps the reference; unlike LoadDefaultProfile, no progress is loaded here.
        /// </summary>
        public void SelectProfile(MendelGameProfile gameProfile)
        {
            this.CurrentProfile = gameProfile;
        }

        /// <summary>
        /// Creates a new player data and saves it on persistent datapath.
        /// </summary>
        public MendelPlayerData CreateNewPlayerData()
        {
            // The low-quality override from the global build flag is applied before saving, so the
            // first file written already contains it.
            this.PlayerData = new MendelPlayerData();

            if (GlobalGameSettings.Resource.isAmazonBuild)
            {
                UnityEngine.Debug.Log("Is amazon build, setting initial low quality setting to ON");
                PlayerData.GameSettings.lowQualityMode = true;
            }

            // Writing at once means LoadPlayerData finds a file on the next call instead of
            // creating new data again.
            this.SavePlayerData();
            return this.PlayerData;
        }

        /// <summary>
        /// Registers the debug console commands, each mapping a command name to a method that takes
        /// the command's string arguments.
        /// </summary>
        public override void Initialize()
        {
            MendelTools.DebugConsole.AddCommand("Save", this.DebugSave);
            MendelTools.DebugConsole.AddCommand("Load", this.DebugLoad);
            MendelTools.DebugConsole.AddCommand("Restart", this.DebugRestart);
            MendelTools.DebugConsole.AddCommand("DSave", this.DSave);
            MendelTools.DebugConsole.AddCommand("DLoad", this.DLoad);
            MendelTools.DebugConsole.AddCommand("DSaveBig", this.DSaveBig);

            this.Initialized = true;
        }

        /// <summary>
        /// Console entry for DSaveBig; it runs the same debug save as DSave, which chooses bigDSave
        /// itself and sets it true off mobile platforms.
        /// </summary>
        public void DSaveBig(string[] values)
        {
            bigDSave = true;
            DSave(values);
        }

        /// <summary>
        /// Sends the log collector's text, passed through GetFromNonNullOrDefault, through
        /// DebugDataSender with a line naming the device.
        /// </summary>
        public void SendLog(string[] values)
        {
            var comments = "logs from " + SystemInfo.deviceName;
            var b = DrarenixMendelUtils.GetFromNonNullOrDefault(TalvaTix.Utilities.MendelDebug.logCollector, x => x.ToString());
            DebugDataSender.SendSendgridEmailWebAPI(comments, b);
        }

        /// <summary>
        /// Runs a checkpoint save with the debug flags raised so GetLevelState can add the
        /// ActorDebugGUI history, which off mobile platforms is included. Exceptions are logged,
        /// not rethrown, so the three flags below are always reset, autoDSave included.
        /// </summary>
        public void DSave(string[] values)
        {
            dSave = true;
            bigDSave = !Application.isMobilePlatform;

            try
            {
                this.DebugSave(values);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            dSave     = false;
            bigDSave = true;
            autoDSave = false;
        }

        /// <summary>
        /// Sends every file of profile slots 1 to 3 through the debug data sender, one message per
        /// file; i takes 1, 2 and 3, the same slots LoadAllProfiles reads.
        /// </summary>
        public void SendAllSavesToSheets(string[] args)
        {

            if (CurrentProfile == null)
            {
                LoadDefaultProfile();
            }

            for (int i = 1; i < 4; i++)
            {
                string savePath = Utilities.SaveUtilities.GetProfilePath(i);
                SendSavesRecurse("profile_" + i, savePath);
            }

        }


        /// <summary>
        /// Depth-first walk: files in subfolders are sent before the folder's own files, each with
        /// its full text and a label built from its name and the device name.
        /// Directory.GetDirectories throws if the path does not exist, and that exception leaves
        /// SendAllSavesToSheets.
        /// </summary>
        private void SendSavesRecurse(string key, string path)
        {
            string[] directories = Directory.GetDirectories(path);
            for (int i = 0; i < directories.Length; i++)
            {
                SendSavesRecurse(key, directories[i]);
            }

            string[] files = Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
            {
                string fileName = new FileInfo(files[i]).Name;

                MendelTools.DebugConsole.AddMessage("sending save " + fileName);
                DebugDataSender.SendSendgridEmailWebAPI("save " + fileName + " from device " + SystemInfo.deviceName, File.ReadAllText(files[i]));
            }
        }

        /// <summary>
        /// Timed debug saves run only when the SaveEveryTenSeconds PlayerPrefs int is 1 and never
        /// in the MAIN_MENU scene, where the countdown pauses rather than resetting.
        /// </summary>
        private void Update()
        {
            if (PlayerPrefs.GetInt("SaveEveryTenSeconds") == 1)
            {
                if (SceneManager.GetActiveScene().name == "MAIN_MENU"){return;}

                // Example: at 60 frames per second deltaTime is about 0.0167, so the counter
                // reaches zero after roughly 600 frames and is set back to 10.
                this.timeTillDSave -= Time.deltaTime;
                if (this.timeTillDSave <= 0f)
                {
                    this.timeTillDSave = 10f;
                    autoDSave          = true;
                    bigDSave          = false;
                    this.DSave(new string[0]);
                }
            }
        }

        /// <summary>
        /// Raises dLoad so LoadCheckpoint reads the last debug save path; on an exception the flag
        /// is lowered before the exception is rethrown.
        /// </summary>
        private void DLoad(string[] values)
        {
            dLoad = true;

            try
            {
                this.DebugLoad(values);
            }
            catch (Exception e)
            {
                dLoad = false;
                throw e;
            }
        }

        /// <summary>
        /// Starts a fresh run on the given profile at the first level of the main campaign. The
        /// Articy variables are reset, the resulting state becomes both the previous saved state
        /// and that level's start entry, it is saved, and the level scene is loaded.
        /// </summary>
        public void StartNewGame(MendelGameProfile profile)
        {
            // A null profile is logged and ignored, and CurrentProfile keeps its old value.
            if(profile == null){Debug.LogError(LogText.SaveSystem("Given profile was null")); return;}

            this.CurrentProfile = profile;

            if(string.IsNullOrEmpty(profile.SaveFolder))
            {
                Debug.Log(LogText.System("Starting a new game using profile : " + profile.SaveFolder), this);
            }

            // The three checks below return after CurrentProfile has already been replaced with
            // the given profile, but before any state is built or saved.
            if (MendelTools.GlobalGameSettings.LevelFlow == null)
            {
                UnityEngine.Debug.LogError("Level Flow is null, unable to start new game. ");
                return;
            }

            if (MendelTools.GlobalGameSettings.LevelFlow.MainCampaign == null)
            {
                UnityEngine.Debug.LogError("Need at least one level in main campaign to start new game..");
                return;
            }

            // Example: an empty MainCampaign fails here, so MainCampaign[0] below always has an
            // element.
            if (MendelTools.GlobalGameSettings.LevelFlow.MainCampaign.Count < 1)
            {
                UnityEngine.Debug.LogError("Need at least one level in main campaign to start new game..");
                return;
            }

            var level = MendelTools.GlobalGameSettings.LevelFlow.MainCampaign[0];
            // Passing true resets the Articy global variables before they are captured, so the new
            // game starts from the reset dialogue variables.
            MendelGameState initialState = this.CreateProgressForLevel(level, true);
            this.CurrentProfile.PreviousSavedState = initialState;

            // Entries are keyed by level name; an existing entry is overwritten, so LoadLevelStart
            // and LoadCheckpoint(false) restart from this fresh state.
            if(!this.CurrentProfile.LevelStates.ContainsKey(initialState.LevelName))
            {
                this.CurrentProfile.LevelStates.Add(initialState.LevelName, initialState);
            }
            else
            {
                this.CurrentProfile.LevelStates[initialState.LevelName] = initialState;
            }

            // Called once with true and once with false; SaveProgressForLevel makes the same pair
            // of calls.
            this.CurrentProfile.SaveGameState(initialState, true);

            this.CurrentProfile.SaveGameState(initialState, false);

            MendelTools.SceneLoader.LoadLevel(level);
        }


        /// <summary>
        /// Coroutine that rebuilds ProgressList from profile slots 1 to 3, one slot per frame; a
        /// slot that throws is logged and skipped, so the list can hold fewer than three profiles.
        /// </summary>
        public IEnumerator LoadAllProfiles()
        {
            this.ProgressList.Clear();

            for (int i = 1; i < 4; ++i)
            {
                try
                {
                    // Each slot gets a new MendelGameProfile built from its path, and LoadProgress
                    // fills it before it is added.
                    string profilePath = Utilities.SaveUtilities.GetProfilePath(i);
                    MendelGameProfile profile = new MendelGameProfile(profilePath);
                    profile.LoadProgress();
                    this.ProgressList.Add(profile);
                }
                catch (Exception e)
                {
                    Debug.LogError(LogText.SystemError(this.GetType().Name + " LoadAllProfiles resulted in an error: " + e.Message));
                }

                yield return null;
            }
        }

        /// <summary>
        /// Builds a profile from the first profile path and loads its progress; the save, load and
        /// restart entry points call this whenever CurrentProfile is null.
        /// </summary>
        public void LoadDefaultProfile()
        {
            string path = TalvaTix.Utilities.SaveUtilities.GetFirstProfilePath();
            this.CurrentProfile = new MendelGameProfile(path);
            this.CurrentProfile.LoadProgress();
        }

        /// <summary>
        /// The default profile is being used for player data.
        /// </summary>
        public void LoadEmptyProfile()
        {
            // Profile built without a path, with its progress loaded through the same LoadProgress
            // call.
            this.CurrentProfile = new MendelGameProfile();
            this.CurrentProfile.LoadProgress();
        }

        /// <summary>
        /// Snapshots the current level into a state that also holds the live Articy variables, and
        /// stores it as the profile's previous saved state; Hardcore mode returns before anything
        /// is written.
        /// </summary>
        public void SaveCheckpoint()
        {
            if (MendelTools.PlaySession.HardcoreMode)
            {
                Debug.Log(LogText.Gameplay("Saves disabled on Hardcore mode"));
                return;
            }

            if (this.CurrentProfile == null)
            {
                this.LoadDefaultProfile();
            }

            // CreateProgressForLevel is called without the reset flag here, so the Articy
            // variables are captured as they are.
            MendelGameState state = this.CreateProgressForLevel(this.GetLevelName());
            state.LevelState = this.GetLevelState();

            // Tag this game state as previously saved
            this.CurrentProfile.SaveGameState(state, true);
        }

        /// <summary>
        /// Restores the last checkpoint and ignores the call while a load coroutine is running.
        /// Otherwise it sets the play session back to unstarted, then picks the state from the
        /// debug path, from the previous saved state, or, with loadLevelState false, from the
        /// stored entry for that state's level.
        /// </summary>
        public void LoadCheckpoint(bool loadLevelState = true)
        {
            if (this.SaveLoadInProgress)
            {
                Debug.Log(LogText.SaveSystem("SaveLoading Processa already active."));
                return;
            }

            if (this.CurrentProfile == null)
            {
                this.LoadDefaultProfile();
            }

            if (MendelTools.PlaySession.CurrentState == PlaySessionState.InProgress)
            {
                MendelTools.PlaySession.SetUnstarted();
            }

            MendelGameState state;
            if (dLoad)
            {
                string debugSavePath = PlayerPrefs.GetString("lastdsavepath");
                var    msg           = string.Format("{0} {1} {2} t: {3}", this.GetType().Name, (object) this.gameObject.name, "loaded dsavepath " + debugSavePath, Time.time);

                MendelTools.DebugConsole.AddMessage(msg);

                // Reads through the global MendelTools.SaveSystem instance's profile rather than
                // this instance's own field.
                state = MendelTools.SaveSystem.CurrentProfile.LoadGameState(debugSavePath, true);
            }
            else
            {
                state = this.CurrentProfile.PreviousSavedState;
                if (!loadLevelState)
                {
                    // Example: if the previous saved state is for level X, this picks
                    // LevelStates[X], the level's start entry, such as the one StartNewGame
                    // stores, instead of the mid-level checkpoint.
                    state = CurrentProfile.LevelStates[state.LevelName];
                }
            }

            StartCoroutine(SaveLoadingAndApplyingProcess(state));
        }

        /// <summary>
        /// Applies any given state through the same coroutine; unlike LoadCheckpoint, it does not
        /// check SaveLoadInProgress first.
        /// </summary>
        public void LoadGameState(MendelGameState state)
        {
            StartCoroutine(SaveLoadingAndApplyingProcess(state));
        }


        /// <summary>
        /// Restarts the current level. If the level's name is in LevelStates it uses the stored
        /// start state; otherwise it uses a new state with reset Articy variables, which is applied
        /// but not stored.
        /// </summary>
        public void LoadLevelStart()
        {
            if(MendelTools.PlaySession.CurrentState == PlaySessionState.InProgress)
            {
                MendelTools.PlaySession.SetUnstarted();
            }

            if (this.CurrentProfile == null)
            {
                this.LoadDefaultProfile();
            }

            string currentLevelName = this.GetLevelName();

            // If this level has been played before, load the last save
            if (this.CurrentProfile.LevelStates.ContainsKey(currentLevelName))
            {
                MendelGameState state = this.CurrentProfile.LevelStates[currentLevelName];
                StartCoroutine(SaveLoadingAndApplyingProcess(state));
            }
            else
            {
                MendelGameState state = this.CreateProgressForLevel(currentLevelName, true);
                StartCoroutine(SaveLoadingAndApplyingProcess(state));
            }
        }

        /// <summary>
        /// Builds a state for the given level from the current Articy variables, with no level
        /// snapshot, and stores it through both SaveGameState calls; skipped in Hardcore mode.
        /// </summary>
        public void SaveProgressForLevel(LevelInfo level)
        {
            if (MendelTools.PlaySession.HardcoreMode)
            {
                Debug.Log(LogText.SaveSystem("Saves disabled on Hardcore mode."));
                return;
            }

            if (this.CurrentProfile == null)
            {
                this.LoadDefaultProfile();
            }

            MendelGameState progressForLevel = this.CreateProgressForLevel(level);
            this.CurrentProfile.SaveGameState(progressForLevel, true);

            this.CurrentProfile.SaveGameState(progressForLevel, false);
        }

        /// <summary>
        /// Coroutine behind every load. It sets SaveLoadInProgress for its whole run, fires
        /// StartedLoading and stops dialogue. It then loads the state's level or reloads the
        /// current scene, waits for an initialized GameInstance, and restores the Articy variables
        /// and the level snapshot. Last it syncs actor dead state, clears the flag and fires
        /// FinishedLoading.
        /// </summary>
        private IEnumerator SaveLoadingAndApplyingProcess(MendelGameState stateToLoad)
        {
            this.SaveLoadInProgress = true;

            // When the console's debug flag is on, the full state is logged and written to
            // lastApplyingSaveDebug.txt under persistentDataPath before anything is applied.
            if (Utilities.DebugConsole.doDebugSaveApplying)
            {
                string mendelGameStateAsJsonForVerbosings = TalvaTix.Utilities.SaveUtilities.SerializeObjectToJSON(stateToLoad);
                Debug.Log("mendelGameStateAsJsonForVerbosings:\n" + mendelGameStateAsJsonForVerbosings);
                System.IO.File.WriteAllText(Application.persistentDataPath + "/lastApplyingSaveDebug.txt",  mendelGameStateAsJsonForVerbosings);
            }

            var msgInit = string.Format("{0} {1} {2} t: {3}", this.GetType().Name, (object) this.gameObject.name, "initiating SaveLoadingAndApplyingProcess", Time.time);
            Debug.Log(msgInit);

            if (this.handler != null)
            {
                this.handler(this, SaveSystemEventArgs.StartedLoading());
            }

            // Dialogue is stopped before the scene changes, so no queued or running dialogue
            // carries over into the restored state.
            MendelTools.DialogPlayer.AutoPlayDialogs = false;
            MendelTools.DialogPlayer.Queue.Clear();
            MendelTools.DialogPlayer.EndCurrentDialogue(false);

            // A null state returns after StartedLoading has already fired, with the progress flag
            // cleared and no FinishedLoading event.
            if (stateToLoad == null)
            {
                Debug.LogError(LogText.SaveSystem("state to load was null"));
                this.SaveLoadInProgress = false;
                yield break;
            }

            // Compared with the state's level name; GetLevelName prefers CurrentLevel's asset
            // name, so saved names and current names must follow the same rule for the reload
            // branch to be taken.
            string currentLevelName = this.GetLevelName();

            // If given state is not same as current level, load in the actual level 
            if (currentLevelName != stateToLoad.LevelName)
            {
                Debug.Log(LogText.SaveSystem(stateToLoad.LevelName + " not the current level, starting level load process.."));

                // When the name is not in LevelFlow, no load is started, and the waits below run
                // against the current scene.
                LevelInfo targetLevel = MendelTools.GlobalGameSettings.LevelFlow.GetLevelByName(stateToLoad.LevelName);

                if (targetLevel != null)
                {
                    MendelTools.SceneLoader.LoadLevel(targetLevel);
                    // The two yields give LoadLevel frames to begin before the Idle check; if the
                    // loader already reads Idle at that point, the wait ends at once.
                    yield return null;
                    yield return null;

                }

                while (MendelTools.SceneLoader.State != SceneLoader.SceneLoaderState.Idle)
                {
                    Debug.Log("waiting for sceneloader ..");
                    yield return null;
                }

                // Waits until a GameInstance exists and reports Initialized, logging each frame in
                // which it does not.
                while (GameInstance.Current == null || !GameInstance.Current.Initialized)
                {
                    if (GameInstance.Current == null)
                    {
                        UnityEngine.Debug.Log("GameInstance is null");
                    }

                    else if (!GameInstance.Current.Initialized)
                    {
                        UnityEngine.Debug.Log("GameInstance is not initialized");
                    }
                    yield return null;
                }
            }

            else // Otherwise reload the scene
            {
                // Reloads the first sub-scene of CurrentLevel when one is set, otherwise the scene
                // named by the level name; the returned enumerator is stepped here one frame at a
                // time instead of being started as its own coroutine.
                var loadProcess = MendelTools.SceneLoader.ReloadScene(this.CurrentLevel != null ? this.CurrentLevel.SubScenes[0].Name : currentLevelName, true);

                while (loadProcess.MoveNext())
                {
                    yield return null;
                }


                // One extra frame after the reload finishes, before GameInstance is checked.
                yield return null;
                while (GameInstance.Current == null || !GameInstance.Current.Initialized)
                {
                    if (GameInstance.Current == null)
                    {
                        UnityEngine.Debug.Log("GameInstance is null");
                    }

                    else if (!GameInstance.Current.Initialized)
                    {
                        UnityEngine.Debug.Log("GameInstance is not initialized");
                    }

                    yield return null;
                }
            }

            // Wait a frame to allow the scene loading to process everything clear
            yield return null;

            // Restore the global variables for the articy json
            if (ArticyDatabase.DefaultGlobalVariables.Variables != null)
            {
                // The saved variables replace the database's only when it currently has a
                // Variables object; otherwise they are not applied and an error is logged.
                ArticyDatabase.DefaultGlobalVariables.Variables = stateToLoad.ArticyVariables;
                yield return null;
            }

            else
            {
                Debug.LogError(LogText.SaveSystem("Save articyVariables where null"), this);
            }

            // Load the state for the level
            if (stateToLoad.LevelState != null)
            {
                UnityEngine.Debug.Log("Applying Saved level state");
                // Within this class only SaveCheckpoint assigns LevelState; states from
                // CreateProgressForLevel alone restore just the Articy variables.
                ApplyLevelState(stateToLoad.LevelState);
            }

            // Called after the level snapshot step, whether or not a snapshot was applied.
            MendelTools.ActorTracker.SyncActorDeadStateAndGameState();

            // saveLoading not in progress.
            this.SaveLoadInProgress = false;

            // Fire finsh loading event
            if (this.handler != null)
            {
                this.handler(this, SaveSystemEventArgs.FinishedLoading());
            }
        }

        /// <summary>
        /// Pushes a level snapshot onto the live scene. Global systems come first (night-fall time,
        /// power, debug history, headlight), then each saved record is matched to the behaviour
        /// registered under its GUID, then dialogue, resets and view states. A registered GUID
        /// whose behaviour has another type is skipped silently; an unregistered GUID is logged.
        /// </summary>
        private void ApplyLevelState(MendelLevelState levelState)
        {
            if(levelState == null){Debug.LogError(LogText.SaveSystemError("Given level state was null"));return;}

            MendelTools.NightFallSystem.OnSaveDataApplied(levelState.RemainingTime);

            MendelTools.GameViewController.SetViewLocked(false);

            // Set the headlight state
            AmandaGameView view = MendelTools.GameViewController.AmandaGameView;

            if(levelState.actorDebugGUIHistory != null)
            {
                // History is applied only when the save carried it, which GetLevelState does only
                // for debug saves with bigDSave set.
                ActorDebugGUI.TryCreate();
                ActorDebugGUI.instance.debugHistory = levelState.actorDebugGUIHistory;
                ActorDebugGUI.instance.tick         = levelState.actorDebugGUITick;
            }

            // The saved flag comes from GetLevelState, which stores true when MaxiniumPower is 0.
            if (levelState.PowerOffline)
            {
                MendelTools.PowerSystem.LosePower(notify: false);
            }
            else
            {
                MendelTools.PowerSystem.RegainPower(notify: false);
            }

            if (view != null)
            {
                if (view.FirstPersonCamera != null)
                {
                    // Look and move targets are cleared rather than restored, because the snapshot
                    // has no fields for them.
                    view.FirstPersonCamera.LookTarget = null;
                }

                if (view.FirstPersonCamera != null)
                {
                    view.FirstPersonCamera.MoveTarget = null;
                }

                if (view.HeadLight != null)
                {
                    view.ActivateSpotlight(levelState.HeadlightActive);
                }
            }
            else
            {
                Debug.LogError(LogText.SaveSystem("Unable to find Amanda Game view!"));
            }


            // Triggerables
            for (int i = 0; i < levelState.OneShotTriggerables.Count; ++i)
            {
                TriggerableData triggerData = levelState.OneShotTriggerables[i];
                // Each record section below follows the same pattern: look up the GUID in the
                // behaviour register, cast with as, and call ApplySavedData only when the cast
                // succeeds.
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(triggerData.GUID))
                {
                    Triggerable trigger = MendelTools.BehaviorRegister.AllRegisteredBehaviors[triggerData.GUID] as Triggerable;
                    if (trigger != null)
                    {
                        trigger.ApplySavedData(triggerData);
                    }
                }
                else
                {
                    Debug.LogError(LogText.SaveSystemError("Missing triggerable with guid: " + triggerData.GUID));
                }
            }

            // Delay timers
            for (int i = 0; i < levelState.DelayTimers.Count; ++i)
            {
                DelayTimerData timerData = levelState.DelayTimers[i];
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(timerData.GUID))
                {
                    DelayTimer timer = MendelTools.BehaviorRegister.AllRegisteredBehaviors[timerData.GUID] as DelayTimer;
                    if (timer != null)
                    {
                        timer.ApplySavedData(timerData);
                    }
                }
                else
                {
                    Debug.LogError(LogText.SaveSystemError("Missing triggerable with guid: " + timerData.GUID));
                }
            }

            // Level objectives 
            for (int i = 0; i < levelState.LevelObjectives.Count; ++i)
            {
                LevelObjectiveData objData = levelState.LevelObjectives[i];
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(objData.GUID))
                {
                    LevelObjective obj = MendelTools.BehaviorRegister.AllRegisteredBehaviors[objData.GUID] as LevelObjective;
                    if (obj != null)
                    {
                        obj.ApplySavedData(objData);
                    }
                }
                else
                {
                    Debug.LogError(LogText.SaveSystemError("Missing level objective with guid: " + objData.GUID));
                }
            }

            // Tasks
            for (int i = 0; i < levelState.Tasks.Count; ++i)
            {
                TaskSavedData objData = levelState.Tasks[i];
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(objData.GUID))
                {
                    BaseTask obj = MendelTools.BehaviorRegister.AllRegisteredBehaviors[objData.GUID] as BaseTask;
                    if (obj != null)
                    {
                        obj.ApplySavedData(objData);
                    }
                }
                else
                {
                    Debug.LogError(LogText.SaveSystemError("Missing BaseTask with guid: " + objData.GUID));
                }
            }


            // Machines
            for (int i = 0; i < levelState.Machines.Count; ++i)
            {
                PoweredMachineData machineData = levelState.Machines[i];
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(machineData.GUID))
                {
                    PoweredMachine machine = MendelTools.BehaviorRegister.AllRegisteredBehaviors[machineData.GUID] as PoweredMachine;
                    if (machine != null)
                    {
                        machine.ApplySavedData(machineData);
                    }
                }
                else
                {
                    Debug.LogError(LogText.SaveSystemError("Missing powered machine with guid: " + machineData.GUID));
                }
            }

            // Monitors
            for (int i = 0; i < levelState.MonitorCameras.Count; ++i)
            {
                MonitorCameraSaveData monitorData = levelState.MonitorCameras[i];
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(monitorData.GUID))
                {
                    MonitorCamera monitor = MendelTools.BehaviorRegister.AllRegisteredBehaviors[monitorData.GUID] as MonitorCamera;
                    if (monitor != null)
                    {
                        monitor.ApplySavedData(monitorData);
                    }
                }
                else
                {
                    Debug.LogError(LogText.SaveSystemError("Missing MonitorCamera with guid: " + monitorData.GUID));
                }
            }

            // Actors
            for (int i = 0; i < levelState.Actors.Count; ++i)
            {
                ActorData actorData = levelState.Actors[i];
                if (MendelTools.BehaviorRegister.AllRegisteredBehaviors.ContainsKey(actorData.GUID))
                {
                    ActorController actor = MendelTools.BehaviorRegister.AllRegisteredBehaviors[actorData.GUID] as ActorController;
                    if (actor != null)
                    {
                        actor.ApplySavedData(actorData);
                    }
                }
                else
                {
                    // For an unregistered actor GUID, the actor with the same character is looked
                    // up only to log a GUID mismatch; no data is applied to it.
                    ActorController actorBasedOnCharacter = MendelTools.ActorTracker.GetActorBasedOnCharacter(actorData.Character);
                    if(actorBasedOnCharacter != null && actorBasedOnCharacter.GUID != actorData.GUID)
                    {
                        Debug.LogError("Save data found for actor " + actorBasedOnCharacter.Character + "but guid miss match [data:" + actorData.GUID + "] [actor: " + actorBasedOnCharacter.GUID + "]");
                    }

                    Debug.LogError(LogText.SaveSystemError("Missing actor with guid: " + actorData.GUID));
                }
            }

            // Dialogue restarts from the snapshot: the queue is cleared and the current dialogue
            // ended, then saved entries are queued in order, first the one that was playing at
            // save time when there was one.
            MendelTools.DialogPlayer.Queue.Clear();
            MendelTools.DialogPlayer.EndDialogue(true);

            for (int i = 0; i < levelState.DialoguePlayQueue.Count; ++i)
            {
                DialoguePlayData playData  = DialogSavedPlayData.CreatePlayData(levelState.DialoguePlayQueue[i]);

                MendelTools.DialogPlayer.AddDialogue(playData);
            }

            if (MendelTools.GameViewController.LockView)
            {
                MendelTools.GameViewController.SetViewLocked(false);
            }

            // Cookies, lockdown and actor selection are reset rather than restored, because the
            // snapshot carries no data for them.
            MendelTools.XenoCookies.Resetcookies();
            MendelTools.LockdownSystem.ResetLockdown();

            MendelTools.ActorTracker.DeselectActor();

            if (MendelTools.GameViewController.AmandaGameView != null)
            {
                MendelTools.GameViewController.AmandaGameView.ChangeState(levelState.AmandaViewState);

            }
            else
            {
                Debug.LogError(LogText.System("Map GameView has not been registered!"));
            }

            if (MendelTools.GameViewController.MapGameView != null)
            {
                MendelTools.GameViewController.MapGameView.ChangeState(levelState.MapViewState);

            }
            else
            {
                Debug.LogError(LogText.System("Map GameView has not been registered!"));
            }

            // Map and monitor views both restore through ShowMapView; any other value, AmandaView
            // included, goes to FindAndSetAmandaView.
            switch (levelState.GameView)
            {
                case GameViewTypes.MapView:
                    MendelTools.GameViewController.ShowMapView();
                    break;
                case GameViewTypes.MonitorView:
                    MendelTools.GameViewController.ShowMapView();
                    break;
                default:
                    MendelTools.GameViewController.FindAndSetAmandaView();
                    break;
            }

            Debug.Log(LogText.System("Applied saved level state"));

        }

        /// <summary>
        /// Builds a snapshot of the running level from the global systems; it fills the same record
        /// lists that ApplyLevelState reads back.
        /// </summary>
        private MendelLevelState GetLevelState()
        {
            MendelLevelState state = new MendelLevelState();

            // Apply state
            state.RemainingTime = MendelTools.NightFallSystem.Timer.Remaining;

            // Example: a MaxiniumPower of 0 saves PowerOffline true, so loading calls LosePower;
            // any other value saves false and loading calls RegainPower.
            if (MendelTools.PowerSystem.MaxiniumPower  == 0)
            {
                state.PowerOffline = true;
            }
            else
            {
                state.PowerOffline = false;
            }

            // Only debug saves with bigDSave set copy the ActorDebugGUI history and tick.
            if (ActorDebugGUI.instance != null && dSave &&bigDSave)
            {
                state.actorDebugGUIHistory = ActorDebugGUI.instance.debugHistory;
                state.actorDebugGUITick    = ActorDebugGUI.instance.tick;
            }

            AmandaGameView view = MendelTools.GameViewController.AmandaGameView;

            // A missing view or headlight saves the headlight as off.
            if (view != null && view.HeadLight != null)
            {
                state.HeadlightActive = view.HeadLight.activeInHierarchy;
            }
            else
            {
                state.HeadlightActive = false;
            }

            for (int i = 0; i < MendelTools.ActorTracker.Actors.Count; ++i)
            {
                ActorData actorData = ActorData.CreateFromActor(MendelTools.ActorTracker.Actors[i]);
                state.Actors.Add(actorData);
            }

            for (int i = 0; i < MendelTools.PowerSystem.Machines.Count; ++i)
            {
                PoweredMachineData machineData = PoweredMachineData.CreateFromMachine(MendelTools.PowerSystem.Machines[i]);
                state.Machines.Add(machineData);
            }

            // Triggerables and delay timers come from the register's dictionaries, so their order
            // follows dictionary enumeration; ApplyLevelState matches them by GUID, not by
            // position.
            foreach (var item in MendelTools.BehaviorRegister.OneShotTriggers)
            {
                TriggerableData triggerableData = TriggerableData.CreateFromTriggerable(item.Value);
                state.OneShotTriggerables.Add(triggerableData);
            }

            foreach (var item in MendelTools.BehaviorRegister.DelayTimers)
            {
                DelayTimerData timerData = DelayTimerData.CreateFromDelayTimer(item.Value);
                state.DelayTimers.Add(timerData);
            }

            for (int i            = 0; i < MendelTools.LevelObjectiveSystem.Objectives.Count; ++i)
            {
                LevelObjectiveData objData = LevelObjectiveData.CreateFromLevelObjective(MendelTools.LevelObjectiveSystem.Objectives[i]);
                state.LevelObjectives.Add(objData);
            }

            for (int i = 0; i < MendelTools.LevelObjectiveSystem.Tasks.Count; ++i)
            {
                TaskSavedData objData = TaskSavedData.CreateFromTask(MendelTools.LevelObjectiveSystem.Tasks[i]);
                state.Tasks.Add(objData);
            }

            for (int i = 0; i < MendelTools.MonitorSystem.MonitorCameras.Count; i++)
            {
                // Null monitor camera slots are skipped, so the saved list can be shorter than
                // MonitorCameras.
                if(MendelTools.MonitorSystem.MonitorCameras[i] == null){continue;}

                MonitorCameraSaveData socCamData = MonitorCameraSaveData.CreateFromMonitor(MendelTools.MonitorSystem.MonitorCameras[i]);
                state.MonitorCameras.Add(socCamData);
            }

            // Example: with one dialogue playing and two queued, DialoguePlayQueue gets three
            // entries, the playing one first; null queue entries are logged and left out.
            if (MendelTools.DialogPlayer.CurrentPlayData != null || MendelTools.DialogPlayer.Queue.Count > 0)
            {
                if (MendelTools.DialogPlayer.CurrentPlayData != null)
                {
                    // Save the current dialogue play data as the first item on the queue
                    state.DialoguePlayQueue.Add(DialogSavedPlayData.FromDialogPlayData(MendelTools.DialogPlayer.CurrentPlayData));
                }
                // Save the current queue
                for (int i = 0; i < MendelTools.DialogPlayer.Queue.Count; ++i)
                {
                    if (MendelTools.DialogPlayer.Queue[i] != null)
                    {
                        state.DialoguePlayQueue.Add(DialogSavedPlayData.FromDialogPlayData(MendelTools.DialogPlayer.Queue[i]));
                    }
                    else
                    {
                        Debug.LogError("Dialogue queue had nullentry.");
                    }
                }
            }

            // With no current view, AmandaView is saved, and ApplyLevelState restores it through
            // FindAndSetAmandaView.
            if (MendelTools.GameViewController.CurrentView != null)
            {
                state.GameView = MendelTools.GameViewController.CurrentView.Type;
            }
            else
            {
                state.GameView = GameViewTypes.AmandaView;
            }

            state.MapViewState = MendelTools.GameViewController.MapGameView.CurrentState;


            state.AmandaViewState = MendelTools.GameViewController.AmandaGameView.CurrentState;


            return state;
        }

        /// <summary>
        /// Uses the level asset's name; the level-name overload does the work.
        /// </summary>
        private MendelGameState CreateProgressForLevel(LevelInfo level, bool resetAritcyVariables = false)
        {
            return this.CreateProgressForLevel(level.name, resetAritcyVariables);
        }

        /// <summary>
        /// Creates a game state holding the level name, a TimeStamp and the Articy global
        /// variables, resetting the variables first when resetAritcyVariables is true. If the
        /// database or its Variables is null, the state is returned without variables and an error
        /// is logged.
        /// </summary>
        private MendelGameState CreateProgressForLevel(string levelName, bool resetAritcyVariables = false)
        {
            MendelGameState result = new MendelGameState();

            if (ArticyDatabase.DefaultGlobalVariables != null && ArticyDatabase.DefaultGlobalVariables.Variables != null)
            {
                if (resetAritcyVariables)
                {
                    ArticyDatabase.DefaultGlobalVariables.ResetVariables();
                }

                result.ArticyVariables = ArticyDatabase.DefaultGlobalVariables.Variables;
            }
            else
            {
                Debug.LogError(LogText.DialogError("ArticyDataBase.DefaultGlobalVariables or ArticyDatabase.DefaultGlobalVariables.Variables is null. "));
            }

            result.LevelName = levelName;

            result.Date = this.TimeStamp;

            return result;
        }

        /// <summary>
        /// Console wrappers: each ignores its arguments, posts a console message and calls
        /// LoadCheckpoint, SaveCheckpoint or LoadLevelStart.
        /// </summary>
        public void DebugLoad(string[] args)
        {
            MendelTools.DebugConsole.AddMessage("Loading checkpoint");
            this.LoadCheckpoint();
        }

        public void DebugSave(string[] args)
        {
            MendelTools.DebugConsole.AddMessage("Saving game");
            this.SaveCheckpoint();
        }

        public void DebugRestart(string[] args)
        {
            MendelTools.DebugConsole.AddMessage("Restaring level");
            this.LoadLevelStart();
        }

        /// <summary>
        /// Removing before adding keeps one subscription per observer, so attaching twice does not
        /// deliver events twice; the observer then gets an Attach event straight away.
        /// </summary>
        public void Attach(IObserver <SaveSystemEventArgs> observer)
        {
            this.handler -= observer.HandleEvent;
            this.handler += observer.HandleEvent;

            observer.HandleEvent(this, SaveSystemEventArgs.Attach());
        }

        public void Detach(IObserver <SaveSystemEventArgs> observer)
        {
            this.handler -= observer.HandleEvent;
        }

        public LevelInfo CurrentLevel { get; set; }

        /// <summary>
        /// Level name used when saving, when matching loads and as the LevelStates key:
        /// CurrentLevel's asset name when it is set, otherwise the active scene's name.
        /// </summary>
        public string GetLevelName()
        {
            string result = string.Empty;

            if (this.CurrentLevel != null)
            {
                result = this.CurrentLevel.name;
            }
            else
            {
                result = SceneManager.GetActiveScene().name;
            }

            return result;
        }

        /// <summary>
        /// Deletes the SaveData folder under persistentDataPath with all its contents, clears the
        /// player data and profile list of the global save system, and loads the MAIN_MENU level
        /// asset from Resources.
        /// </summary>
        public static void NukeAllSaveData()
        {
            UnityEngine.Debug.Log("##############################NukeAllSaveData##############################");

            var dir = new DirectoryInfo(UnityEngine.Application.persistentDataPath + "/SaveData");

            if(dir.Exists){dir.Delete(true);}

            MendelTools.SaveSystem.PlayerData = null;
            MendelTools.SaveSystem.ProgressList.Clear();

            // Return to main menu
            MendelTools.SceneLoader.LoadLevel(Resources.Load <LevelInfo>("Levels/MAIN_MENU"));
        }


        /// <summary>
        /// Any actor event during a running session triggers a checkpoint two frames later if at
        /// least one actor is alive; several events in one frame each start their own save.
        /// </summary>
        public void HandleEvent(object sender, ActorEventArgs args)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }

            if (MendelTools.ActorTracker.AliveActorsCount > 0)
            {
                // Save game if there are any characters alive on level
                this.StartCoroutine(this.WaitFewFramesAndSave());
            }
        }

        /// <summary>
        /// Only a required objective changing to Completed triggers the delayed checkpoint, under
        /// the same session and alive-actor conditions as actor events.
        /// </summary>
        public void HandleEvent(object sender, LevelObjectiveEventArgs args)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }

            if (args.Event == LevelObjectiveEventArgs.EventType.StateChanged)
            {
                if (args.ObjectiveState == LevelObjectiveState.Completed)
                {
                    if (!args.Objective.Optional)
                    {
                        if (MendelTools.ActorTracker.AliveActorsCount > 0)
                        {
                            // Save game if there are any characters alive on level
                            this.StartCoroutine(this.WaitFewFramesAndSave());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each yield return 0 waits one frame in Unity, so the save runs two frames after the
        /// event; SaveCheckpoint still returns early in Hardcore mode.
        /// </summary>
        private IEnumerator WaitFewFramesAndSave()
        {
            yield return 0;
            yield return 0;
            this.SaveCheckpoint();
        }

        /// <summary>
        /// Local time as a short date and a short time joined by a hyphen, in the current culture's
        /// format; stored as the state's Date text.
        /// </summary>
        public string TimeStamp { get
                                  {
                                      DateTime now = DateTime.Now;
                                      return now.ToShortDateString() + " - " + now.ToShortTimeString();
                                  } }

        /// <summary>
        /// Returns the shared list itself, so callers such as NukeAllSaveData clear it in place.
        /// </summary>
        public List <MendelGameProfile> ProgressList { get
                                                       {
                                                           return this._progressList;
                                                       } }
    }
}
