/*
 * Holds the session state machine for a level and announces every change to observers. After
 * Initialize, state changes go through SetState, which records the previous state and raises a
 * StateChanged event. The public transition methods add guards and, for several states, a second
 * and more specific event after it. Actor deaths arrive through HandleEvent or OnActorDied and
 * lead to GameOverCheck, which ends the game after a delay once no available NPC is alive.
 * ResetSession returns many global systems to their start conditions, and Initialize registers
 * debug console commands that drive the same transitions.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TalvaTix
{
    /// <summary>
    /// Tracks information about the current session activity
    /// </summary>
    public class PlaySession : ExtendedBehavior, ISubject<PlaySessionEventArgs>, IObserver<ActorEventArgs>
    {
        #region Public

        #region properties

        /// <summary>
        /// Gets the state of the current session
        /// </summary>
        public PlaySessionState CurrentState
        {
            get
            {
                return _currentState;
            }
            private set
            {
                _currentState = value;
            }
        }

        /// <summary>
        /// Gets the state of the current session
        /// </summary>
        public PlaySessionState PreviousState
        {
            get
            {
                return _previousState;
            }
            private set
            {
                _previousState = value;
            }
        }

        /// <summary>
        /// Gets current reason status of the session
        /// </summary>
        public GameOverType GameOverType
        {
            get { return _gameOverType; }
            private set { _gameOverType = value; }
        }

        /// <summary>
        /// Gets if the user has hardcore mode enabled
        /// </summary>
        public bool HardcoreMode
        {
            // The global feature flag gates the stored value, so this reads false whenever the
            // feature is disabled, whatever _hardcoreMode holds.
            get
            {
                bool globalHardcoreSetting = MendelTools.GlobalGameSettings.HardcoreMode_Feature_Enabled;
                if (globalHardcoreSetting)
                {
                    bool localHardcoreSetting = _hardcoreMode;
                    return localHardcoreSetting;
                }
                else
                {
                    return false;
                }
            }
            // When the feature is disabled the stored value is forced to false. Enabling the
            // feature later therefore does not bring back an earlier true.
            private set
            {
                bool globalHardcoreSetting = MendelTools.GlobalGameSettings.HardcoreMode_Feature_Enabled;
                if (globalHardcoreSetting)
                {
                    _hardcoreMode = value;
                }
                else
                {
                    _hardcoreMode = false;
                }
            }
        }

        #endregion


        #region functions

        /// <summary>
        /// The state is set through the property rather than SetState, so no event is raised and
        /// PreviousState is left as it was.
        /// </summary>
        public override void Initialize()
        {
            Initialized = true;
            CurrentState = PlaySessionState.Unstarted;
            //NOTE: Put in play session because it has a dependency on the play session that the commands need. This can easily be moved, but may need to be redesigned to help keep it looking clean.
            if (MendelTools.DebugConsole != null)
            {
                // Commands are registered only when a debug console exists. "cl" and "hc" are
                // short aliases that call the same handlers as the longer names.
                MendelTools.DebugConsole.AddCommand("CompleteLevel", DebugCompleteLevel);
                MendelTools.DebugConsole.AddCommand("cl", DebugCompleteLevel);

                MendelTools.DebugConsole.AddCommand("GameOver", DebugGameOver);

                MendelTools.DebugConsole.AddCommand("ToggleHardcore", DebugToggleHardcore);
                MendelTools.DebugConsole.AddCommand("hc", DebugToggleHardcore);
                MendelTools.DebugConsole.AddCommand("ToggleStoryCompleted", ToggleStoryCompleted);
            }
        }

        /// <summary>
        /// The argument at index 1 picks the game-over type, compared in lower case. An
        /// unrecognized word does nothing. With no argument the type is None. Each path checks
        /// InProgress first, because SetGameOver would otherwise log an error and refuse.
        /// </summary>
        private void DebugGameOver(string[] values)
        {
            //NOTE: Used to trigger a gameover state from the debug console.
            if (values.Length > 1)
            {
                string gameOverType = values[1].ToLower();
                switch (gameOverType)
                {
                    case "amanda":
                        if (CurrentState == PlaySessionState.InProgress)
                        {
                            SetGameOver(GameOverType.AmandaDied);
                        }
                        break;
                    case "nightfall":
                        if (CurrentState == PlaySessionState.InProgress)
                        {
                            SetGameOver(GameOverType.Blackout);
                        }
                        break;
                    case "npc":
                        if (CurrentState == PlaySessionState.InProgress)
                        {
                            SetGameOver(GameOverType.CrewIsDead);
                        }
                        break;
                }
            }
            else
            {
                if (CurrentState == PlaySessionState.InProgress)
                {
                    SetGameOver(GameOverType.None);
                }
            }
        }

        private void DebugCompleteLevel(string[] values)
        {
            //NOTE: Used to trigger a complete level state from the debug console.
            if (CurrentState == PlaySessionState.InProgress)
            {
                SetCompleted();
            }
            // This runs whether or not the level was actually completed.
            MendelPlayThroughTracker.instance.AvoidSettingTooGoodTime();
        }

        private void DebugToggleHardcore(string[] values)
        {
            // If the global hardcore feature is disabled, HardcoreMode stays false, so the toggle
            // has no effect and the message reports false. Motion detectors are recolored from the
            // value read after the change.
            SetHardcoreModeEnabled(!HardcoreMode);
            var motionDetectors = FindObjectsOfType<MotionDetectable>();
            foreach (var detector in motionDetectors)
            {
                detector.SetHardcoreColor(HardcoreMode);
            }
            MendelTools.DebugConsole.AddMessage("Hardcore mode enabled = " + HardcoreMode);
        }

        private void ToggleStoryCompleted(string[] values)
        {
            // The flag is flipped and written to player data at once, so the change persists
            // across sessions.
            bool currentSetting = MendelTools.SaveSystem.PlayerData.StoryCompleted;
            MendelTools.SaveSystem.PlayerData.StoryCompleted = !currentSetting;
            MendelTools.SaveSystem.SavePlayerData();
            MendelTools.DebugConsole.AddMessage("Story completed set to = " + MendelTools.SaveSystem.PlayerData.StoryCompleted);
        }

        [Obsolete("DebugRestartLevel is deprecated, please use Method2 instead.")]
        private void DebugRestartLevel(string[] values)
        {
            ResetSession();
        }

        /// <summary>
        /// A death before Initialize only logs a warning. A death outside InProgress logs an error.
        /// Neither case runs the game-over check.
        /// </summary>
        public void OnActorDied(ActorController actorController)
        {
            if (!Initialized)
            {
                Debug.LogWarning(LogText.SystemError(GetType().Name + " : Actor died while playsession has not been initialized!"));
                return;
            }

            if (CurrentState != PlaySessionState.InProgress)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " : Actor died while game session was not in progress!"));
                return;
            }
            GameOverCheck();
        }

        /// <summary>
        /// Counts NPCs that are alive and available. For example, with three NPCs where two are
        /// dead and one is unavailable, the count is 0 and the game-over delay starts with
        /// CrewIsDead.
        /// </summary>
        public void GameOverCheck()
        {
            //NOTE: Check to see if the game should end

            int npcAlive = 0;
            for (int i = 0; i < MendelTools.ActorTracker.Actors.Count; i++)
            {
                var actor = MendelTools.ActorTracker.Actors[i];
                if (actor.IsNPC && actor.IsAlive && actor.Available)
                {
                    npcAlive++;
                }
            }


            Debug.Log(LogText.Gameplay("Gameover check npc alive: " + npcAlive), this);
            if (npcAlive == 0)
            {
                _gameOverDelayCoroutine = StartCoroutine(GameOverDelay(GameOverType.CrewIsDead));
            }

        }

        /// <summary>
        /// Holds the pending game-over delay so SetUnstarted can stop it before it fires.
        /// </summary>
        private Coroutine _gameOverDelayCoroutine;

        /// <summary>
        /// The state is checked again after the five-second wait because a reset or level
        /// completion may have moved the session out of InProgress in the meantime. In that case
        /// the game over is not set and an error is logged.
        /// </summary>
        IEnumerator GameOverDelay(GameOverType gameOverType)
        {
            //NOTE: Delaying game-over slightly to show final death throes of the last character
            yield return new WaitForSeconds(5f);
            if (CurrentState == PlaySessionState.InProgress)
            {
                Debug.Log(LogText.Gameplay("GameOver dealy done. Showing GameOver Screen!"));
                SetGameOver(gameOverType);
            }
            else
            {
                Debug.LogError(LogText.SystemError("Could not set GameOver because Playsession was not in progress!"));
            }

            // The field is cleared once the routine finishes, so SetUnstarted only stops a delay
            // that is still running.
            _gameOverDelayCoroutine = null;
        }

        /// <summary>
        /// Requesting the current state does nothing except log a warning, so no StateChanged event
        /// is raised for it. Observers receive StateChanged before the caller's more specific
        /// event, such as GameOver or LevelCompleted.
        /// </summary>
        private void SetState(PlaySessionState newState)
        {
            if (newState == CurrentState)
            {
                Debug.LogWarning(LogText.System(GetType().Name + " : already in " + newState));
                return;
            }

            Debug.Log(LogText.System(GetType().Name + " : changing state " + CurrentState + " => " + newState));
            // PreviousState must be recorded before CurrentState is overwritten, or both would
            // hold the new state.
            PreviousState = CurrentState;
            CurrentState = newState;
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.StateChangedEvent(CurrentState, PreviousState));
            }
        }

        /// <summary>
        /// Returns the level to its start conditions while leaving the state Unstarted. The
        /// RestartSession event at the end carries Unstarted as its current state.
        /// </summary>
        [Obsolete("ResetSession is deprecated, please use MendelTools.SaveSystem.LoadLevelStart instead.")]
        public void ResetSession()
        {
            //NOTE: ResetSession is one of the STIs in the game. The session is asked to rollback to it's initial state and the start session routine is re-invoked.

            Debug.Log(LogText.Gameplay("Restart session"));
            //First go out of gameplay so the session doesn't think a game is currently being played and throw false warnings
            SetUnstarted();

            //Clean up special instances of objects
            XenoKillsHumanInteraction[] crewExecutions = FindObjectsOfType<XenoKillsHumanInteraction>();
            // These objects are destroyed outright rather than reset.
            foreach (XenoKillsHumanInteraction execution in crewExecutions)
            {
                Destroy(execution.gameObject);
            }

            //Next Reset any state trackers - Object which rely on usage of the game
            MendelTools.PowerSystem.RegainPower(false);

            //Next reset the reset all trackable elements in the game - Objects or states we care about in terms of successful completion of a game
            AmandaGameView amandaView = MendelTools.GameViewController.AmandaGameView;
            // If Amanda's view is missing, only an error is logged. The later calls on
            // AmandaGameView near the end of this method still dereference it.
            if (amandaView != null)
            {
                amandaView.FirstPersonCamera.LookTarget = null;
                amandaView.FirstPersonCamera.LookTarget = null;
                if (amandaView.HeadLight != null)
                {
                    amandaView.ActivateSpotlight(false);
                }
            }
            else
            {
                Debug.LogError(LogText.System("Unable to find Amanda Game view!"));
            }



            MendelTools.ActorTracker.DeselectActor();

            // Objectives, tasks, machines and actors are each told to reset in that order. Monitor
            // cameras are reset next, skipping null entries in their list.
            for (int o = 0; o < MendelTools.LevelObjectiveSystem.Objectives.Count; o++)
            {
                MendelTools.LevelObjectiveSystem.Objectives[o].OnReset();
            }

            for (int l = 0; l < MendelTools.LevelObjectiveSystem.Tasks.Count; l++)
            {
                MendelTools.LevelObjectiveSystem.Tasks[l].OnReset();
            }

            for (int j = 0; j < MendelTools.PowerSystem.Machines.Count; j++)
            {
                MendelTools.PowerSystem.Machines[j].OnReset();
            }

            for (int k = 0; k < MendelTools.ActorTracker.Actors.Count; k++)
            {
                MendelTools.ActorTracker.Actors[k].OnReset();
            }

            for (int m = 0; m < MendelTools.MonitorSystem.MonitorCameras.Count; m++)
            {
                MonitorCamera monitorCamera = MendelTools.MonitorSystem.MonitorCameras[m];
                if (monitorCamera != null)
                {
                    monitorCamera.OnReset();
                }
            }

            // Restores every registered one-shot trigger so it can fire again in the restarted
            // session.
            foreach (KeyValuePair<string, Triggerable> oneShot in MendelTools.BehaviorRegister.OneShotTriggers)
            {
                oneShot.Value.RestoreTrigger();
            }

            if (MendelTools.UIManager != null)
            {
                MendelTools.UIManager.ResetToDefaults();
            }

            if (MendelTools.GameViewController.LockView)
            {
                MendelTools.GameViewController.SetViewLocked(false);
            }

            MendelTools.BehaviorRegister.ResetCinematicPlayers();

            MendelTools.GameViewController.AmandaGameView.FirstPersonCamera.OnReset();

            MendelTools.GameViewController.AmandasMonitor.OnReset();

            MendelTools.XenoCookies.Resetcookies();

            // The start view is chosen only after every system above has been reset. Observers are
            // notified last.
            MendelTools.GameViewController.FindAndSetStartView();
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.RestartSessionEvent(CurrentState, PreviousState));
            }
        }

        /// <summary>
        /// Can be called from any state except InProgress, including GameOver and Completed.
        /// Observers see StateChanged, then the day starts, then SessionStarted.
        /// </summary>
        public void StartSession()
        {
            //NOTE: StartSession is one of the STIs in the game. It is where any and all starting conditions for the game should be placed.

            Debug.Log("Start session..");
            if (CurrentState == PlaySessionState.InProgress)
            {
                Debug.Log(LogText.SystemError(GetType().Name + " : session already in progress."));
                return;
            }

            SetState(PlaySessionState.InProgress);

            MendelTools.NightFallSystem.StartDay();

            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.SessionStarted(CurrentState, PreviousState));
            }
        }

        /// <summary>
        /// The game-over type is stored before SetState so observers of the StateChanged event can
        /// already read it.
        /// </summary>
        public void SetGameOver(GameOverType gameOverType)
        {
            if (CurrentState != PlaySessionState.InProgress)
            {
                Debug.LogError(LogText.SystemError("Unable to set GameOver when game is not in progress."));
                return;
            }

            GameOverType = gameOverType;
            MendelTools.GameViewController.SetView(null, true);

            SetState(PlaySessionState.GameOver);

            //NOTE: Clear Actor Objectives
            for (int i = 0; i < MendelTools.ActorTracker.Actors.Count; i++)
            {
                // Only NPC objectives are cleared. Other actors keep theirs.
                if (MendelTools.ActorTracker.Actors[i].IsNPC)
                {
                    MendelTools.ActorTracker.Actors[i].SetObjective(null);
                }
            }
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.GameOver(CurrentState, PreviousState));
            }
        }

        /// <summary>
        /// The state moves to Completed before progress is saved and analytics are recorded.
        /// LevelCompleted is sent last.
        /// </summary>
        public void SetCompleted()
        {
            //NOTE: Completing the game allows the player to move to the next state. In this case it records the completion time of the level as well as progresses to the next level. It is possible to complete a level while paused or not playing in which case we ignore the result.

            if (CurrentState != PlaySessionState.InProgress)
            {
                return;
            }

            // The queue is cleared before the current dialogue ends, so nothing queued is left
            // behind once it ends.
            if (MendelTools.DialogPlayer.CurrentPlayData != null)
            {
                //NOTE: End any dialog that is currently playing so they don't interfere with the next level
                MendelTools.DialogPlayer.Queue.Clear();
                MendelTools.DialogPlayer.EndCurrentDialogue(true);
            }

            SetState(PlaySessionState.Completed);

            // This writes the next level's start data even if the player never calls
            // ProgressToNextLevel.
            SaveProgressForNextLevel();

            // Analytics record the level by its name and are skipped when no current level is set.
            if (GameInstance.Current.CurrentLevel != null)
            {
                MendelAnalytics.instance.RecordLeveCompleted(GameInstance.Current.CurrentLevel.name);
            }

            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.LevelCompleted(CurrentState, PreviousState));
            }
        }

        public void SetUnstarted()
        {
            // Stopping the pending delay here keeps a game over from firing after the session has
            // left play.
            if (_gameOverDelayCoroutine != null)
            {
                StopCoroutine(_gameOverDelayCoroutine);
                _gameOverDelayCoroutine = null;
            }
            SetState(PlaySessionState.Unstarted);
        }

        /// <summary>
        /// SetCredits and SetResults raise only StateChanged, unlike SetMainMenu, which adds an
        /// EnterMainMenu event.
        /// </summary>
        public void SetCredits()
        {
            SetState(PlaySessionState.Credits);
        }

        public void SetResults()
        {
            SetState(PlaySessionState.Results);
        }

        public void SetMainMenu()
        {
            SetState(PlaySessionState.MainMenu);
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.EnterMainMenu(CurrentState, PreviousState));
            }
        }

        /// <summary>
        /// The value may be overridden by the global feature flag in the HardcoreMode setter.
        /// </summary>
        public void SetHardcoreModeEnabled(bool value)
        {
            Debug.Log(LogText.Gameplay("Setting Hardcore Mode enabled = " + value));
            HardcoreMode = value;
        }

        /// <summary>
        /// The session leaves play first, then observers get MoveToNextLevel, then the scene loader
        /// is given the next level from the level flow.
        /// </summary>
        public void ProgressToNextLevel()
        {
            //NOTE: Reusing existing SceneLoader functionality to move to next level
            SetUnstarted();
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.MoveToNextLevel());
            }
            LevelInfo lastLevel = GameInstance.Current.CurrentLevel;
            LevelInfo nextLevel = MendelTools.GlobalGameSettings.LevelFlow.GetNextLevel(lastLevel);
            if (nextLevel != null)
            {
                MendelTools.SceneLoader.LoadLevel(nextLevel);
            }
            else
            {
                // When no next level exists, the same error is logged twenty times and nothing is
                // loaded.
                for (int i = 0; i < 20; i++)
                {
                    Debug.LogError("ProgressToNextLevel: NO NEXT LEVEL TO PROGRESS TO!");
                }
            }
        }

        /// <summary>
        /// Saves data, so if the user starts next level without comleting this one, the next level can startup with the correct settings 
        /// </summary>
        public void SaveProgressForNextLevel()
        {
            // Nothing is saved when there is no next level or when the next level is the main
            // menu.
            LevelInfo lastLevel = GameInstance.Current.CurrentLevel;
            LevelInfo nextLevel = MendelTools.GlobalGameSettings.LevelFlow.GetNextLevel(lastLevel);

            if (nextLevel != null)
            {
                if (nextLevel != MendelTools.GlobalGameSettings.LevelFlow.MainMenu)
                {
                    //NOTE: This section is where we store the progress data for the next level so when the user starts the next level, the settings such as Hardcore mode are applied
                    MendelTools.SaveSystem.SaveProgressForLevel(nextLevel);
                }
            }
        }

        /// <summary>
        /// Pausing and unpausing only notify observers; the session state is not changed.
        /// </summary>
        public void NotifyGamePaused()
        {
            Debug.Log(LogText.Gameplay("PlaySession - game paused"));
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.Paused());
            }
        }

        public void NotifyGameUnpaused()
        {
            Debug.Log(LogText.Gameplay("PlaySession - game unpaused"));
            if (handler != null)
            {
                handler(this, PlaySessionEventArgs.Unpaused());
            }
        }


        #endregion



        #endregion


        #region Protected




        #endregion


        #region Private

        /// <summary>
        /// These fields back the properties above.
        /// </summary>
        private PlaySessionState _currentState;
        private PlaySessionState _previousState;
        private GameOverType _gameOverType;
        /// <summary>
        /// Read only through HardcoreMode, which masks it with the global feature flag.
        /// </summary>
        private bool _hardcoreMode;


        #region ISubject Implementation


        //ISubject - notify Observers interface
        private EventHandler<PlaySessionEventArgs> handler;

        /// <summary>
        /// A null observer is rejected with an error. Removing the handler before adding it means
        /// attaching the same observer twice subscribes it once. The immediate Attach event gives
        /// the observer the current state without waiting for a change.
        /// </summary>
        public void Attach(IObserver<PlaySessionEventArgs> observer)
        {
            if (observer == null)
            {
                Debug.LogError(GetType().Name + "attempted to attach null-observer", this);
                return;
            }
            // Removing an observer that was never added has no effect.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, PlaySessionEventArgs.OnAttachEvent(CurrentState));
        }

        public void Detach(IObserver<PlaySessionEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        #endregion


        #region IObserver implementation

        /// <summary>
        /// An ActorDied event calls GameOverCheck directly, without the Initialized and InProgress
        /// checks that OnActorDied makes. GameOverDelay still checks the state before ending the
        /// game.
        /// </summary>
        public void HandleEvent(object sender, ActorEventArgs args)
        {
            if (args.Event == ActorEventArgs.EventType.ActorDied)
            {
                GameOverCheck();
            }

        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Container for event data published by the PlaySession
    /// </summary>
    public class PlaySessionEventArgs : EventArgs
    {
        /// <summary>
        /// Each factory below sets only the fields that matter for its event type.
        /// </summary>
        public enum EventType
        {
            Attach,
            StateChanged,
            SessionStarted,
            RestartSession,
            EnterMainMenu,
            GameOver,
            LevelCompleted,
            MoveToNextLevel,
            Paused,
            UnPaused,
        }

        public EventType Event { get; private set; }
        public PlaySessionState State { get; private set; }
        /// <summary>
        /// PreviousState is filled only by the factories that take it. OnAttachEvent,
        /// MoveToNextLevel, Paused and Unpaused leave it at the enum's zero value.
        /// </summary>
        public PlaySessionState PreviousState { get; private set; }

        public static PlaySessionEventArgs OnAttachEvent(PlaySessionState currentState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.Attach,
                State = currentState
            };

            return eventObj;
        }

        public static PlaySessionEventArgs StateChangedEvent(PlaySessionState newState, PlaySessionState previousState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.StateChanged,
                State = newState,
                PreviousState = previousState
            };

            return eventObj;
        }

        public static PlaySessionEventArgs SessionStarted(PlaySessionState currentState, PlaySessionState previousState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.SessionStarted,
                State = currentState,
                PreviousState = previousState
            };

            return eventObj;
        }

        public static PlaySessionEventArgs RestartSessionEvent(PlaySessionState currentState, PlaySessionState previousState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.RestartSession,
                State = currentState,
                PreviousState = previousState
            };

            return eventObj;
        }

        public static PlaySessionEventArgs EnterMainMenu(PlaySessionState currentState, PlaySessionState previousState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.EnterMainMenu,
                State = currentState,
                PreviousState = previousState
            };

            return eventObj;
        }

        public static PlaySessionEventArgs GameOver(PlaySessionState currentState, PlaySessionState previousState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.GameOver,
                State = currentState,
                PreviousState = previousState
            };

            return eventObj;
        }

        public static PlaySessionEventArgs LevelCompleted(PlaySessionState currentState, PlaySessionState previousState)
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.LevelCompleted,
                State = currentState,
                PreviousState = previousState
            };

            return eventObj;
        }


        /// <summary>
        /// MoveToNextLevel, Paused and Unpaused carry no state. Observers should read Event alone
        /// for these.
        /// </summary>
        public static PlaySessionEventArgs MoveToNextLevel()

        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.MoveToNextLevel,
            };

            return eventObj;
        }

        public static PlaySessionEventArgs Paused()
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.Paused
            };

            return eventObj;
        }
        public static PlaySessionEventArgs Unpaused()
        {
            PlaySessionEventArgs eventObj = new PlaySessionEventArgs
            {
                Event = EventType.UnPaused
            };

            return eventObj;
        }
    }
}
