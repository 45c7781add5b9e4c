/*
 * Runs one-time scene startup as a coroutine launched from Awake in play mode. It freezes time,
 * initializes the shared MendelTools systems in order, and loads the UI scene, plus the audio
 * scene outside ENTRY_SCENE, waiting until their tools register. It then runs setup chosen by the
 * active scene's name; gameplay scenes go through GameSceneStart, wait for any save load, store
 * the level index in Articy globals and save level-start progress. Finally it pre-warms cameras,
 * restores time scale, fires onLevelInitialized and hides the loading screen a few frames later.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using TalvaTix.Utilities;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using Articy.Unity;

namespace TalvaTix
{
	[ExecuteInEditMode]
	public class GameInstance : ExtendedBehavior, IValidatable
	{
		/// <summary>
		/// Stamped with Time.time when IntializationProcess starts, which is the only write in this
		/// class; the -100 start value keeps it far in the past until the first init.
		/// </summary>
		public static float timeStampLastStartedOrEndedInit = -100f;

		/// <summary>
		/// When true, the optimizer object and camera pre-warm come after scene-specific setup.
		/// When false, pre-warm runs before the scene switch and the optimizer is added one frame
		/// after onLevelInitialized fires.
		/// </summary>
		public static bool doRunOptFirstThenCameraPreWarm = true;

		public LevelInfo CurrentLevel;

		/// <summary>
		/// Set to true at the start of every init; nothing in this class sets it back to false.
		/// </summary>
		public static bool wasInPlayModeSetOffWhenEditorScenesLoaded;

		/// <summary>Level objects can attach to this and do initialization when the GameInstance is initiating.</summary>
		public static System.Action onLevelInitialized;

		/// <summary>
		/// Assigned only in play-mode Awake, so edit-mode instances never replace it.
		/// </summary>
		public static GameInstance Current { get; private set; }

		// Use this for initialization
		void Awake()
		{
			// ExecuteInEditMode makes Awake run in the editor too; returning here keeps Current
			// and the init coroutine to play mode only.
			if (Application.isPlaying == false)
				return;

			Current = this;

			Initialize();
		}

		private void Start()
		{
			// Play mode does nothing here because initialization already started from Awake.
			if (!Application.isPlaying)
			{
				EditorInitialization();
			}
		}

		protected virtual void OnApplicationQuit()
		{
			ApplicationQuitting = true;
		}

		public override void Initialize()
		{
			// Running the sequence as a coroutine spreads its steps over frames rather than
			// blocking the frame that called Awake.
			StartCoroutine(IntializationProcess());
		}

		IEnumerator IntializationProcess()
		{
			wasInPlayModeSetOffWhenEditorScenesLoaded = true;

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// With timeScale at 0, scaled time and physics stay frozen while systems set up. The
			// coroutine's yield return null still resumes every frame regardless of timeScale, so
			// the sequence keeps advancing until ResetTimeScale near the end.
			SetTimeScaleToZero();
			timeStampLastStartedOrEndedInit = Time.time;

			// just logging for sake of not getting editor warning for unused text (SrDebugCmds.CmdGetLog) otherwise would delete it
			Debug.Log(typeof(DeviceInfoAndLogTailSender).ToString() + DeviceInfoAndLogTailSender.initialLogDone);

			// These three come first because the loader is attached to the loading screen, and
			// every later scene load goes through the loader.
			InitializeIfNotInitialized(MendelTools.SceneLoader);
			InitializeIfNotInitialized(MendelTools.LoadingScreen);
			InitializeIfNotInitialized(MendelTools.DebugConsole);

			MendelTools.SceneLoader.Attach(MendelTools.LoadingScreen);
			MendelTools.GlobalGameSettings.Initialize();

			try
			{
				// The presence of enabledebug.txt in persistent data turns debugs on; an IO
				// exception is only logged, so init continues.
				if (File.Exists(Path.Combine(Application.persistentDataPath, "enabledebug.txt")))
				{
					MendelTools.GlobalGameSettings.disableAllDebugs = false;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
			}

			yield return null;

			// Loop waits for any load in progress to finish before the save system is touched.
			while (MendelTools.SceneLoader.State != SceneLoader.SceneLoaderState.Idle)
				yield return null;

			InitializeIfNotInitialized(MendelTools.SaveSystem);
			// The level is handed to the save system before any player data or profiles are
			// loaded.
			MendelTools.SaveSystem.CurrentLevel = CurrentLevel;

			if (MendelTools.SaveSystem.PlayerData == null)
				MendelTools.SaveSystem.LoadPlayerData();

			// Profiles load only when the list is null or empty. The nested enumerator is pumped
			// by hand, so each of its steps takes exactly one frame whatever it yields.
			if (MendelTools.SaveSystem.ProgressList == null || MendelTools.SaveSystem.ProgressList.Count == 0)
			{
				IEnumerator loadingSaves = MendelTools.SaveSystem.LoadAllProfiles();
				while (loadingSaves.MoveNext())
					yield return null;
			}

			// This name, captured before accessory scenes load, drives both the audio branch and
			// the scene switch below.
			string activeScene = SceneManager.GetActiveScene().name;

			if (SceneLoader.IsSceneLoaded("UI_SCENE") == false)
			{
				IEnumerator loadAccesoryScene = MendelTools.SceneLoader.LoadScene("UI_SCENE");
				// LoadScene may return null, in which case no loading steps are pumped and only
				// the extra frame passes.
				if (loadAccesoryScene != null)
				{
					while (loadAccesoryScene.MoveNext())
						yield return null;
				}
				yield return null;
			}

			// Polls with no timeout, so init stays here until the UI manager registers as a tool.
			while (!MendelTools.ContainsTool(MendelTools.GameTools.UIManager))
				yield return null;

			// Accessory scene loading
			if (activeScene != "ENTRY_SCENE")
			{
				// ENTRY_SCENE skips the audio scene, the audio manager and the audio settings
				// menu.
				if (!SceneLoader.IsSceneLoaded("AUDIO_SCENE"))
				{
					IEnumerator loadAccesoryScene = MendelTools.SceneLoader.LoadScene("AUDIO_SCENE");
					if (loadAccesoryScene != null)
					{
						while (loadAccesoryScene.MoveNext())
							yield return null;
					}

					yield return null;
				}


				while (!MendelTools.ContainsTool(MendelTools.GameTools.AudioManager))
					yield return null;

				// Only logged; initialization proceeds with the value as it is.
				if (MendelTools.AudioManager == null)
					Debug.Log("AudioManager was null");

				InitializeIfNotInitialized(MendelTools.AudioManager);
				InitializeIfNotInitialized(MendelTools.UIManager.SettingsMenu.AudioSettingsMenu);
			}

			// Every system is initialized before any Attach call below, so attachments link
			// systems that are already set up.
			InitializeIfNotInitialized(MendelTools.MenuViewController);
			InitializeIfNotInitialized(MendelTools.BehaviorRegister);
			InitializeIfNotInitialized(MendelTools.PowerSystem);
			InitializeIfNotInitialized(MendelTools.UIManager);
			InitializeIfNotInitialized(MendelTools.TouchControls);
			InitializeIfNotInitialized(MendelTools.MonitorSystem);
			InitializeIfNotInitialized(MendelTools.PlaySession);
			InitializeIfNotInitialized(MendelTools.GameViewController);
			InitializeIfNotInitialized(MendelTools.LevelObjectiveSystem);
			InitializeIfNotInitialized(MendelTools.ActorTracker);
			InitializeIfNotInitialized(MendelTools.DialogPlayer);
			InitializeIfNotInitialized(MendelTools.NightFallSystem);
			InitializeIfNotInitialized(MendelTools.LockdownSystem);
			InitializeIfNotInitialized(MendelTools.XenoCookies);
			InitializeIfNotInitialized(MendelTools.AchievementsTracker);

			MendelTools.GameViewController.Attach(MendelTools.TouchControls);
			MendelTools.GameViewController.Attach(MendelTools.UIManager);
			MendelTools.ActorTracker.Attach(MendelTools.PlaySession);
			MendelTools.NightFallSystem.Attach(MendelTools.PowerSystem);           

			// Pre-warm before scene setup when the flag is off.
			if (!doRunOptFirstThenCameraPreWarm)
			{
				var ie = CamerPreWarmRunning();
				while(ie.MoveNext())
					yield return null;
			}

			switch (activeScene)
			{
				// Entry scene keeps a MainMenu state as it is; any other state becomes unstarted.
				case "ENTRY_SCENE":
					if (MendelTools.PlaySession.CurrentState != PlaySessionState.MainMenu)
					{
						MendelTools.PlaySession.SetUnstarted();
					}
					Initialized = true;
					break;
				case "MAIN_MENU":
					if (MendelTools.PlaySession.CurrentState != PlaySessionState.MainMenu)
					{
						MendelTools.PlaySession.SetMainMenu();
					}

					// Resets Articy globals on reaching the main menu so values changed in a level
					// do not persist there. The null checks skip the reset when the database has
					// no global variables.
					if (ArticyDatabase.DefaultGlobalVariables != null && ArticyDatabase.DefaultGlobalVariables.Variables != null)
					{
						Debug.Log(LogText.Gameplay("Articy global variables reseted"));
						ArticyDatabase.DefaultGlobalVariables.ResetVariables();
					}

					MendelTools.GameViewController.ClearAndUpdateGameViewsList();
					MendelTools.GameViewController.SetViewLocked(false);
					MendelTools.GameViewController.FindAndSetStartView();

					// The license check runs only from the main menu path.
					MendelLicenseChecker.instance.StartupLicenseCheckCheck();

					Initialized = true;
					break;
				case "CREDITS":
					if (MendelTools.PlaySession.CurrentState != PlaySessionState.Credits)
					{
						MendelTools.PlaySession.SetCredits();
					}
					MendelTools.GameViewController.ClearAndUpdateGameViewsList();
					MendelTools.GameViewController.SetViewLocked(false);
					MendelTools.GameViewController.FindAndSetStartView();
					Initialized = true;
					break;
				case "RESULTS_SCENE":
					// The results scene uses the Credits play-session state, the same as CREDITS.
					if (MendelTools.PlaySession.CurrentState != PlaySessionState.Credits)
					{
						MendelTools.PlaySession.SetCredits();
					}
					MendelTools.GameViewController.ClearAndUpdateGameViewsList();
					MendelTools.GameViewController.SetViewLocked(false);
					MendelTools.GameViewController.FindAndSetStartView();
					Initialized = true;
					break;
				// Any scene name not listed above is treated as a gameplay level.
				default:
					{
						IEnumerator sceneStart = GameSceneStart();

						// The counter only numbers the log lines; each GameSceneStart step takes
						// one frame.
						int increment = 0;
						while (sceneStart.MoveNext())
						{
							Debug.Log(LogText.System("Initializing Game Scene! steps: " + increment));
							increment++;
							yield return null;
						}

						// Initialized is set before waiting on a save load, so other code already
						// sees the instance as initialized while a save is still being applied.
						Initialized = true;

						Debug.Log(LogText.System("Game instance initialized!"));
						GlobalValidation.ValidateLoadedScenes();

						// If a save load was running, saveApplied stays true and suppresses the
						// level-start save below, so loaded progress is not replaced by a fresh
						// level-start snapshot.
						bool saveApplied = false;
						if (MendelTools.SaveSystem.SaveLoadInProgress)
						{
							saveApplied = true;
							increment = 0;
							while (MendelTools.SaveSystem.SaveLoadInProgress)
							{
								Debug.Log(LogText.System("Checking save step: " + increment));
								increment++;
								yield return null;
							}
						}

						if (CurrentLevel != null)
						{
							// The level's index in the level flow, looked up by asset name, is
							// written to GENERAL.CURRENT_LEVEL.
							int levelIndex = MendelTools.GlobalGameSettings.LevelFlow.GetLevelIndexByName(CurrentLevel.name);
							ArticyDatabase.DefaultGlobalVariables.SetVariableByString("GENERAL.CURRENT_LEVEL", levelIndex);
						}

						// Actor dead states are synced only after any save load has finished.
						MendelTools.ActorTracker.SyncActorDeadStateAndGameState();

						// A frame passes after each of these checks, which add missing components.
						CheckLoadBalancer();
						yield return null;

						CheckEventSystem();
						yield return null;

						Debug.Log(LogText.SaveSystem("Saving level start"));

						// Level-start progress is saved only when a level is set, the save system
						// is initialized and no save was loaded.
						if (CurrentLevel != null && MendelTools.SaveSystem.Initialized && saveApplied == false)
						{
							MendelTools.SaveSystem.SaveProgressForLevel(CurrentLevel);
						}
					}
					
					// Still inside the default case, so only gameplay scenes start a play session
					// and force dialog auto-play on.
					MendelTools.PlaySession.StartSession();

					if (!MendelTools.DialogPlayer.AutoPlayDialogs)
					{
						MendelTools.DialogPlayer.AutoPlayDialogs = true;
					}

					break;
			}

			if (doRunOptFirstThenCameraPreWarm)
			{
				// Two frames pass after the optimizer is added before cameras are pre-warmed.
				var g = new GameObject("DrarenixRuntimeOptimizer");
				g.AddComponent<DrarenixRuntimeOptimizer>();

				yield return null;
				yield return null;

				var ie = CamerPreWarmRunning();
				while (ie.MoveNext())
					yield return null;
			}

			// Caches every MarkedObject under the root GameObjects, disabled ones included, after
			// all scene setup.
			MendelTools.BehaviorRegister.cachedAllEvenDisabledMarkedObjects = GetCompUtility.GetAllComponentsOfTypeFromRootGos<MarkedObject>(true);

			// ALl set!
			ResetTimeScale();

			// An exception from a subscriber is logged so the loading screen still hides.
			// Subscribers after the one that throws are not invoked.
			try {
				if (onLevelInitialized != null) {
					onLevelInitialized();
				}
			} catch (System.Exception e) {
				Debug.LogException(e);
			}

			yield return null;

			if (!doRunOptFirstThenCameraPreWarm)
			{
				var g = new GameObject("DrarenixRuntimeOptimizer");
				g.AddComponent<DrarenixRuntimeOptimizer>();
			}

			ActorDebugGUI.TryCreate();
			
			if (DrarenixImportantLog.shouldNoticeablyDebugNav && CurrentLevel != null && CurrentLevel.IsGameplayLevel)
			{
				DrarenixImportantLog.Log($"shouldNoticeablyDebugNav is ON!", 5);
			}

			// The loading screen hides only after five more frames have passed.
			const int unstableFramesCountToWait = 5;

			for (int i = 0; i < unstableFramesCountToWait; i++)
			{
				yield return null;
			}

			MendelTools.LoadingScreen.Hide(); 
		}

		/// <summary>
		/// Pumps PreWarmingAllCameras one step per frame. A step that throws is logged and ends the
		/// pre-warm, and since the loop only breaks, the running flag below is still cleared.
		/// </summary>
		static IEnumerator CamerPreWarmRunning()
		{
			DrarenixRuntimeOptimizer.HaldinCamHackCheck();

			DrarenixRuntimeOptimizer.isRunningCameraPreWarming = true;
            Aslog.instantlyLogAllTimerIntevals = true;
            var ie = DrarenixRuntimeOptimizer.PreWarmingAllCameras();
            while (true)
            {
                try
                {
                    if (!ie.MoveNext())
                    {
                        break;
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogError("PreWarmingAllCameras crash!" + e);
                    break;
                }
                yield return null;
            }
            Aslog.instantlyLogAllTimerIntevals = true;
			DrarenixRuntimeOptimizer.isRunningCameraPreWarming = false;
		}


        /// <summary>
        /// Finds and initializes each group of scene objects with a frame between groups; the
        /// default case pumps it one step per frame. It adds a new HidingSpots object on every run.
        /// </summary>
        public IEnumerator GameSceneStart()
		{
			MendelTools.BehaviorRegister.FindAndInitializeMarkedObjects();
			yield return null;

			// TEMPORARTY
			if (MendelTools.PowerSystem.MaxiniumPower == 0)
			{
				// A zero maximum power is restored before machines are found and initialized.
				MendelTools.PowerSystem.RegainPower();
			}

			MendelTools.PowerSystem.FindAndInitializeMachines();
			yield return null;

			MendelTools.LockdownSystem.FindAndInitializeMachines();
			yield return null;

			MendelTools.MonitorSystem.FindAndInitializeMonitorCameras();
			yield return null;

			MendelTools.LevelObjectiveSystem.FindAndInitializeLevelObjectives();
			yield return null;

			MendelTools.ActorTracker.FindAndInitializeActors();
			MendelTools.ActorTracker.FindAlienResetPoints();
			yield return null;

			// The view list is rebuilt before the view is unlocked and the start view chosen.
			MendelTools.GameViewController.ClearAndUpdateGameViewsList();
			yield return null;
			MendelTools.GameViewController.SetViewLocked(false);
			MendelTools.GameViewController.FindAndSetStartView();
			yield return null;

			MendelTools.GameViewController.FindAndInitializePortableMonitor();
			yield return null;

			MendelTools.XenoCookies.FindAndInitializeCookies();
			MendelTools.XenoCookies.FindAndInitializeRepellents();
			yield return null;

			if (MendelTools.UIManager != null)
			{
				MendelTools.UIManager.ResetToDefaults();
			}

			var g = new GameObject("HidingSpotsMain");
			g.AddComponent<HidingSpots>();
		}

		void CheckLoadBalancer()
		{
			// Menu scenes skip this check; in other scenes a load balancer is created when none
			// exists.
			if (IsMenuScene)
				return;

			Apex.LoadBalancing.LoadBalancerComponent loadBalancer = GameObject.FindObjectOfType<Apex.LoadBalancing.LoadBalancerComponent>();
			if (loadBalancer == null)
			{
				Debug.LogError(LogText.SystemError("Load balancer is missing. Adding one because NPC's act like idiots if one does not extist", true));

				GameObject loadBalancerGo = new GameObject("LoadBalancerComponent");
				loadBalancerGo.AddComponent<Apex.LoadBalancing.LoadBalancerComponent>();
			}
		}

		void CheckEventSystem()
		{
			// Only the gameplay branch calls this; a missing EventSystem is created together with
			// a StandaloneInputModule.
			EventSystem eventSystem = FindObjectOfType<EventSystem>();
			if (eventSystem == null)
			{
				Debug.LogError(LogText.SystemError("Could not find any EventSystem. This may cause problems with user interface", true));

				GameObject eventSystemGo = new GameObject("LoadBalancerComponent");
				eventSystemGo.AddComponent<EventSystem>();
				eventSystemGo.AddComponent<StandaloneInputModule>();
			}
		}

		public void SetTimeScaleToZero()
		{
			Debug.Log("###########################################SetTimeScaleToZero###########################################");
			Time.timeScale = 0.0f;
		}

		public void ResetTimeScale()
		{
			Debug.Log("###########################################ResetTimeScale###########################################");
			Time.timeScale = 1f;
		}

		/// <summary>
		/// In addition to the global checks, it registers an issue when the active scene is not
		/// part of CurrentLevel.
		/// </summary>
		public void AssertVariableDataIsValid()
		{
			GlobalValidation.AssertVariableDataIsValid();

			Scene currentScene = SceneManager.GetActiveScene();
			if (CurrentLevel != null && CurrentLevel.ConstainsScene(currentScene) == false)
			{
				ValidatorIssue.CreateAndRegisterValidatorIssue("Current active scene is not included in CurrentLevel " + CurrentLevel.name + " level info, please add");
			}
		}

		public void EditorInitialization()
		{

		}

		/// <summary>
		/// Lists the same four scene names as the non-default cases of the init switch.
		/// </summary>
		public bool IsMenuScene
		{
			get
			{
				string activeScene = SceneManager.GetActiveScene().name;

				if (activeScene == "MAIN_MENU"
					|| activeScene == "ENTRY_SCENE"
					|| activeScene == "CREDITS"
					|| activeScene == "RESULTS_SCENE")
				{
					return true;
				}
				return false;
			}
		}
	}
}
