/*
 * Tracks which GameView the player is looking through and switches between views, keeping a
 * registry of the views found in the scene and at most one registered PortableMonitor. SetView is
 * the central path: it turns off the old view's camera, records the previous view and type, turns
 * on the new camera, sets the UI fade, and then tells observers. ClearAndUpdateGameViewsList fills
 * the registry and captures the AmandaGameView and MapGameView by type, so FindAndSetStartView
 * must run after it to have views to scan. SetView does nothing until Initialize has set
 * Initialized. Two kinds of observer attach: one gets view-change and lock events, the other gets
 * changes to the view list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TalvaTix
{
    public class GameViewController : ExtendedBehavior, ISubject<CollectionEventArgs<GameView>>, ISubject<GameViewControllerEventArgs>
    {
		/// <summary>
		/// Removing before adding stops an observer from being subscribed twice when Attach is
		/// repeated. The observer then gets an OnAttached event at once, carrying the current view
		/// (null if none), so it can sync without waiting for the next change.
		/// </summary>
		public void Attach(IObserver<GameViewControllerEventArgs> observer)
		{
			if (observer == null)
			{
				Debug.LogError(GetType().Name + "attempted to attach null-observer", this);
				return;
			}

			handler -= observer.HandleEvent;
			handler += observer.HandleEvent;

			observer.HandleEvent(this, GameViewControllerEventArgs.OnAttachedEvent(CurrentView));
		}

		public void Detach(IObserver<GameViewControllerEventArgs> observer)
		{
			handler -= observer.HandleEvent;
		}

		/// <summary>
		/// Same de-duplicating pattern for list observers. The initial Attached event carries a
		/// ToArray snapshot of the registered views rather than the live list.
		/// </summary>
		public void Attach(IObserver<CollectionEventArgs<GameView>> observer)
		{
			if (observer == null)
			{
				Debug.LogError(GetType().Name + "attempted to attach null-observer", this);
				return;
			}

			collectionHandler -= observer.HandleEvent;
			collectionHandler += observer.HandleEvent;
			observer.HandleEvent(this, CollectionEventArgs<GameView>.Attached(GameViews.ToArray()));
		}

		public void Detach(IObserver<CollectionEventArgs<GameView>> observer)
		{
			collectionHandler -= observer.HandleEvent;
		}

		#region Members
		private GameView _currentView;
        private GameView _previousView;

        /// <summary>
        /// Backing fields for PreviousViewType and CurrentViewType. After SetView(null), the
        /// current type is Unspecified.
        /// </summary>
        private GameViewTypes _previousViewType;
        private GameViewTypes _currentViewType;

        /// <summary>
        /// Created lazily by the MonitorView getter on first access.
        /// </summary>
        private MonitorGameView _monitorView;

        /// <summary>
        /// handler carries OnAttached, enter, exit, change and lock events, while collectionHandler
        /// carries add, remove and change events for the GameViews list.
        /// </summary>
        private EventHandler<GameViewControllerEventArgs> handler;
        private EventHandler<CollectionEventArgs<GameView>> collectionHandler;
        //Register all views here
        private List<GameView> _gameViews = new List<GameView>();

		#endregion

		#region Implementation
		/// <summary>
		/// Returns null if not found
		/// </summary>
		public AmandaGameView AmandaGameView
        {
            // Only RegisterView assigns this, from a view whose Type is AmandaView. DeregisterView
            // leaves it as it is.
            get; private set;
        }

        public MapGameView MapGameView
        {
            // RegisterView assigns this with an as-cast, so it becomes null when a MapView-typed
            // view is not a MapGameView.
            get; private set;
        }

		/// <summary>
		/// Returns null if not found
		/// </summary>
		public PortableMonitor AmandasMonitor
        {
            // Set by the first RegisterPortableMonitor call and cleared by
            // DeregisterPortableMonitor, so it holds one monitor at most.
            get; private set;
        }

        public MonitorGameView MonitorView
        {
            get
            {
                // The first access builds a GameObject named GenericMonitorView with a
                // MonitorGameView of type MonitorView. Creating it does not add it to GameViews.
                if (_monitorView == null)
                {
                    GameObject gameObject = new GameObject("GenericMonitorView");
                    _monitorView = gameObject.AddComponent<MonitorGameView>();
                    _monitorView.Type = GameViewTypes.MonitorView;
                }
                return _monitorView;
            }
        }

        /// <summary>
        /// While true, FindAndSetAmandaView, FindAndSetMonitorView and ShowMapView return early,
        /// and SetView refuses to switch unless ignoreLockView is passed.
        /// </summary>
        public bool LockView { get; private set; }

        public void SetViewLocked(bool value)
        {
            // Only a real change fires LockViewChanged, so setting true twice produces one event.
            if (LockView != value)
            {
                LockView = value;
                if (handler != null)
                    handler(this, GameViewControllerEventArgs.LockViewChanged(CurrentView));
            }
        }

		public override void Initialize()
		{
			// Initialize only sets the flag that SetView checks before switching views.
			Initialized = true;
		}

		public void FindAndInitializePortableMonitor()
        {
            // The monitor is initialized before it is registered, so it is ready when Attach
            // immediately sends it the OnAttached event. Any exception is logged and swallowed.
            try
            {
                //Portable montior initialization must happen first
                PortableMonitor amandasMonitor = FindObjectOfType<PortableMonitor>();
                if (amandasMonitor != null)
                {
                    amandasMonitor.Initialize();
                    RegisterPortableMonitor(amandasMonitor);
                }
                else Debug.LogError(LogText.SystemError("Could not find PortableMonitor in scene!"));
            }
            catch (Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " FindAndInitializePortableMonitor resulted in an error: " + e.Message));
            }
        }

        public void RegisterPortableMonitor(PortableMonitor portableMonitor)
        {
            // The first monitor subscribes to this controller's view events and to the NightFall,
            // Lockdown and Monitor systems. Registering the same instance again does nothing. A
            // different instance while one is held is logged as an error and ignored.
            if (AmandasMonitor == null)
            {
                AmandasMonitor = portableMonitor;
				Attach(AmandasMonitor);
                MendelTools.NightFallSystem.Attach(AmandasMonitor);
                MendelTools.LockdownSystem.Attach(AmandasMonitor);
                MendelTools.MonitorSystem.Attach(AmandasMonitor);
                Debug.Log(LogText.System("Registered portable monitor"));
            }
            else if (AmandasMonitor != portableMonitor)
            {
                Debug.LogError(LogText.SystemError("Multiple PortableMonitors in scene."));
                return;
            }
        }

        public void DeregisterPortableMonitor(PortableMonitor portableMonitor)
        {
            // Detaches the monitor from the same four subjects it was attached to, then clears the
            // reference. Passing a monitor while none is registered also reaches the else branch
            // and logs an error.
            if (AmandasMonitor != null && AmandasMonitor == portableMonitor)
            {
                Debug.Log(LogText.System("Deregistered portable monitor"));
                Detach(AmandasMonitor);
                MendelTools.NightFallSystem.Detach(AmandasMonitor);
                MendelTools.LockdownSystem.Detach(AmandasMonitor);
                MendelTools.MonitorSystem.Detach(AmandasMonitor);
                AmandasMonitor = null;
            }
            else if (AmandasMonitor != portableMonitor)
            {
                Debug.LogError(LogText.SystemError("Multiple PortableMonitors in scene."));
            }
        }

        /// <summary>
        /// Start loosely translates to init, so because we've reset the game it would stack on top of each other every time we reset
        /// So instead we want to clear the list on scene changed and reupdate it with all the known game views 
        /// </summary>
        public void ClearAndUpdateGameViewsList()
        {
            try
            {
                // Clearing first and passing notify false means list observers get one
                // CollectionChanged at the end instead of an ItemAdded and a CollectionChanged per
                // view. If the scene has no AmandaView or MapView, AmandaGameView and MapGameView
                // keep their previous references, because only RegisterView assigns them.
                GameViews.Clear();
                var gameViews = FindObjectsOfType<GameView>();
				for (int i = 0; i < gameViews.Length; i++)
				    RegisterView(gameViews[i], false);

				if (collectionHandler != null)
					collectionHandler(this, CollectionEventArgs<GameView>.CollectionChanged(GameViews.ToArray()));
			}
			catch (Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " ClearAndUpdateGameViewsList resulted in an error: " + e.Message));
            }
        }

        public void ResetPortableMonitor()
        {
            // Only forwards OnReset to the registered monitor, and logs when none is registered.
            if (AmandasMonitor != null)
            {
                AmandasMonitor.OnReset();
            }
            else Debug.LogError(LogText.System("Could not find protable monitor from scene!"));
        }

        public void FindAndSetStartView()
        {
            try
            {
                // Stray cameras are turned off before a start view is chosen, so the start view's
                // camera is the one left rendering.
                DisableExtraneousCameras();

                //gets the start view and puts the player in it.
                int totalStartViews = 0;
                GameView startView = null;
                // The first view in GameViews order with StartView set wins. Example: for
                // [A(start), B, C(start)], totalStartViews becomes 2, an error is logged, and
                // SetView(A) still runs. This depends on GameViews already being filled.
                for (int i = 0; i < GameViews.Count; i++)
                {
                    //Original idea was that multiple views can have the start views active, but that's just silly I think, max start views should be one!
                    if (GameViews[i].StartView)
                    {
                        totalStartViews++;
                        if (startView == null) startView = GameViews[i];
                    }
                }

                if (totalStartViews > 1)
                {
                    Debug.LogError(LogText.SystemError("Multiple GameView components found with StartView enabled, having multiple start views is not supported!"), this);
                }

                if (startView != null)
                {
                    Debug.Log(LogText.Gameplay("Start view found " + startView.name + " setting it as active game view!"), this);
                    SetView(startView);
                }
                else
                {
                    Debug.Log(LogText.Gameplay("No Start view found in Scene."), this);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " SyncActorDeadStateAndGameState resulted in an error: " + e.Message));
            }
        }

        private void DisableExtraneousCameras()
        {
            // In a results scene no camera is touched.
            if (GameInstance.Current.CurrentLevel.GetIsResultsScene()) return;

            var cameras = FindObjectsOfType<Camera>();
            foreach (Camera c in cameras)
            {
                // This scene check runs per camera, and its effect is that in MAIN_MENU every
                // camera is skipped.
                if (SceneManager.GetActiveScene().name == "MAIN_MENU") continue;

                //If it's not a render target camera
                //And it doesn't have the tag "DontDisable"
                //And it doesn't start with autoCamera_ 
                //And it isn't active set as active inside a LoadingScreen
                if (c.targetTexture == null && c.gameObject.tag != "DontDisable" &&
                    !c.gameObject.name.StartsWith("autoCamera_") &&
                    c.GetComponentInParent<UI.LoadingScreen>() == null)
                {
                    // The BEHINDALL_INEDITOR camera is spared only when running in the editor. In
                    // a player build it is disabled like any other stray camera.
                    if(!(c.name == "BEHINDALL_INEDITOR" && Application.isEditor))
                    {
                        Debug.LogWarning("DisableExtraneousCameras: Disabling extra camera " + c.transform.GetHieararchyPath() + " as it's not attached to a known intention");
                        c.gameObject.SetActive(false);
                    }
                }
            }
        }

        public void FindAndSetAmandaView()
        {
            // Nothing happens when the view is locked, when no AmandaGameView is registered, or
            // when that view is Disabled. A missing GameViewCamera is only logged, and the view is
            // still set.
            if(LockView)
                return;
            //AmandaView (or amandas view)
            if (AmandaGameView != null)
            {
                if (AmandaGameView.CurrentState != GameViewState.Disabled)
                {
                    if (AmandaGameView.GameViewCamera == null)
                        Debug.LogError(LogText.System("Selected AmandaView is missing GameViewCamera component!"), this);

                    SetView(AmandaGameView);
                }
            }
        }

        public void FindAndSetMonitorView()
        {
            if (LockView)
                return;
            // MonitorView is created on demand, so this always has a target unless the view is
            // locked.
            SetView(MonitorView);
        }

        public void ShowMapView()
        {
            if (LockView)
                return;
            // Without a registered MapGameView the call is silently ignored.
            if(MapGameView != null)
            {
                SetView(MapGameView);
            }
        }

		#region GetViews
		public void RegisterView(GameView newView, bool notify = true)
		{
			// A view that is already registered is logged and not added again. With notify set,
			// observers get ItemAdded and then CollectionChanged, both carrying snapshots taken
			// after the add.
			if (!GameViews.Contains(newView))
			{
				GameViews.Add(newView);

				if (newView.Type == GameViewTypes.AmandaView)
				{
					// An AmandaView-typed object that is not an AmandaGameView sets AmandaGameView
					// to null and logs an error, replacing any earlier valid reference.
					AmandaGameView = newView as AmandaGameView;
					if (AmandaGameView != null)
						InitializeIfNotInitialized(AmandaGameView);
					else
					{
						Debug.LogError(LogText.SystemError("Amanda view in scene is out of date! it should have AmandaGameView component"));
					}
				}

                if (newView.Type == GameViewTypes.MapView)
                {
                    MapGameView = newView as MapGameView;
                    InitializeIfNotInitialized(MapGameView);
                }

                if (collectionHandler != null && notify)
				{
					collectionHandler(this, CollectionEventArgs<GameView>.ItemAdded(newView, GameViews.ToArray()));
					collectionHandler(this, CollectionEventArgs<GameView>.CollectionChanged(GameViews.ToArray()));
				}
			}
			else Debug.Log(LogText.System(GetType().Name + " : " + newView.name + " is already registered!"));
		}

        public void DeregisterView(GameView newView, bool notify = true)
        {
            // During application quit, removal and notification are skipped entirely.
            if (ApplicationQuitting) return;

			if (GameViews.Contains(newView))
			{
				// Removal does not clear AmandaGameView, MapGameView or CurrentView, even when
				// they point at the removed view.
				GameViews.Remove(newView);

				if (collectionHandler != null && notify)
				{
					collectionHandler(this, CollectionEventArgs<GameView>.ItemRemoved(newView, GameViews.ToArray()));
					collectionHandler(this, CollectionEventArgs<GameView>.CollectionChanged(GameViews.ToArray()));
				}
			}
			else Debug.LogWarning(LogText.System(GetType().Name + " : " + newView.name + " unable to remove, view " + newView.name + " has not been registered"));
		}
		#endregion

		public void SetView(GameView targetView, bool ignoreLockView = false)
		{
			//Early out if new view is the same as current view
			if (CurrentView == targetView)
			{
				if (CurrentView != null)
				{
					Debug.LogWarning(LogText.System(targetView.name + " Already  the current game view!"), targetView);
				}
				else
					Debug.LogWarning(LogText.System(" View already set to null"));
				return;
			}

			if (LockView && !ignoreLockView)
			{
				Debug.Log(LogText.Gameplay(GetType().Name + " : Unable to change view. View has been locked likely by SetGameViewLocked action."));
				return;
			}

			if (!Initialized)
			{
				Debug.LogError(LogText.SystemError(" SetView called too early, GameViewControlelr has not yet been initialized."));
				return;
			}

			if (targetView != null)
			{
				Debug.Log(LogText.System(GetType().Name + " : new view " + targetView.Type));

				if (targetView == CurrentView)
				{
					Debug.Log(LogText.Gameplay(GetType().Name + " : Already at target view"));
				}

			

				// The old camera is turned off before the new one is turned on, and PreviousView
				// is captured before CurrentView is overwritten.
				if (CurrentView != null)
					CurrentView.DeactivateCamera();

				PreviousView = CurrentView;
				PreviousViewType = CurrentViewType;

				CurrentView = targetView;
				CurrentViewType = targetView.Type;

				CurrentView.ActivateCamera();

				// Showing a view clears the fade, while the null branch below turns it on.
				MendelTools.UIManager.Fade.SetFade(false);

				// Events go out after the state is updated, in the order exit (only when there was
				// a previous view), entered, change. A handler reading CurrentView therefore
				// already sees the new view.
				if (handler != null)
				{
					if (PreviousView != null)
					{
						handler(this, GameViewControllerEventArgs.ExitGameView(PreviousView));
					}
					handler(this, GameViewControllerEventArgs.EnteredGameView(CurrentView));
					handler(this, GameViewControllerEventArgs.GameViewChangeEvent(CurrentView));
				}
			}
			else
			{
				Debug.Log(LogText.System(GetType().Name + " : " + GameViewTypes.Unspecified));

				if (CurrentView != null)
					CurrentView.DeactivateCamera();

				PreviousView = CurrentView;
				PreviousViewType = CurrentViewType;
				// With no target, CurrentViewType becomes Unspecified. Observers get
				// EnteredGameView(null), so entered events can carry a null view.
				CurrentView = null;
				CurrentViewType = GameViewTypes.Unspecified;

				//When viewing NO views, fade out blackness.
				MendelTools.UIManager.Fade.SetFade(true);

				if (handler != null)
				{
					if (PreviousView != null)
					{
						handler(this, GameViewControllerEventArgs.ExitGameView(PreviousView));
					}
					handler(this, GameViewControllerEventArgs.EnteredGameView(null));
					handler(this, GameViewControllerEventArgs.GameViewChangeEvent(CurrentView));
				}
			}
		}

        private void ActivateGameViewCamera(Camera camera)
        {
            if (camera != null)
            {
                camera.gameObject.SetActive(true);
            }
        }

        private void DeactivateGameViewCamera(Camera camera)
        {
            if (camera != null)
            {
                camera.gameObject.SetActive(false);
            }
        }

        public List<GameView> GameViews
        {
            get
            {
                // Returns the live list, so callers see and can change the registry directly.
                return _gameViews;
            }
            private set
            {
                _gameViews = value;
            }
        }

        public GameView CurrentView
        {
            get; private set;
        }

        public GameView PreviousView
        {
            get; private set;
        }


        public GameViewTypes CurrentViewType
        {
            get
            {
                return _currentViewType;
            }
            private set
            {
                _currentViewType = value;
            }
        }

        public GameViewTypes PreviousViewType {
            get
            {
                return _previousViewType;
            }
            private set
            {
                _previousViewType = value;
            }
        }

		/// <summary>
		/// Returns either current GameViews camera or if current view is monitor it's 'selected' camera
		/// </summary>
		/// <returns></returns>
		public Camera GetRenderingMainCamera()
		{
            //Checks Camera traversor first for if player is traversing, as it's the rendering main, as it overrides the main camera produced by Monitor

            if (TouchCameraTraversor.instance != null)
                return TouchCameraTraversor.instance.GetComponent<Camera>();

			// After the traversor check, the order is: null when no view is set, the monitor
			// system's selected camera for monitor views, then the view's own camera, then
			// Camera.main as the last fallback.
			if (CurrentView == null)
			{
				return null;
			}

			if (CurrentView.Type == GameViewTypes.MonitorView)
			{
				return MendelTools.MonitorSystem.SelectedCamera.CameraComponent;
			}

			if (CurrentView.GameViewCamera != null)
			{
				return CurrentView.GameViewCamera;
			}

			return Camera.main;
		}
		#endregion
	}

	#region EventArgs
	/// <summary>
	/// Each factory below sets GameView and derives GameViewType from it, using Unspecified when
	/// the view is null. For example, EnteredGameView(null) yields GameViewType Unspecified.
	/// </summary>
	public class GameViewControllerEventArgs : EventArgs
    {
        public enum EventType
        {
            OnAttached,// The initial event send by GVC once we attach someone
            GameViewChange, //Probably deprecated by EnteredGameView but leaving here if we don't want to use EnteredGameView everywhere..
            EnteredGameView,
            ExitedGameView,
            LockViewChanged
        }

        public EventType Event
        {
            get; private set;
        }

        public GameView GameView
        {
            get; private set;
        }

        public GameViewTypes GameViewType
        {
            get; private set;
        }

        public static GameViewControllerEventArgs GameViewChangeEvent(GameView currentView)
        {
            GameViewTypes viewType = GameViewTypes.Unspecified;
            if (currentView != null)
            {
                viewType = currentView.Type;
            }

            GameViewControllerEventArgs nextType = new GameViewControllerEventArgs()
            {
                GameView = currentView,
                GameViewType = viewType,
                Event = EventType.GameViewChange
            };

            return nextType;
        }

        public static GameViewControllerEventArgs ExitGameView(GameView currentView)
        {
            GameViewTypes viewType = GameViewTypes.Unspecified;
            if (currentView != null)
            {
                viewType = currentView.Type;
            }

            GameViewControllerEventArgs nextType = new GameViewControllerEventArgs()
            {
                GameView = currentView,
                GameViewType = viewType,
                Event = EventType.ExitedGameView
            };

            return nextType;
        }

        public static GameViewControllerEventArgs EnteredGameView(GameView currentView)
        {
            GameViewTypes viewType = GameViewTypes.Unspecified;
            if (currentView != null)
            {
                viewType = currentView.Type;
            }

            GameViewControllerEventArgs nextType = new GameViewControllerEventArgs()
            {
                GameView = currentView,
                GameViewType = viewType,
                Event = EventType.EnteredGameView
            };

            return nextType;
        }

        public static GameViewControllerEventArgs OnAttachedEvent(GameView currentView)
        {
            GameViewTypes viewType = GameViewTypes.Unspecified;
            if (currentView != null)
            {
                viewType = currentView.Type;
            }

            GameViewControllerEventArgs nextType = new GameViewControllerEventArgs()
            {
                GameView = currentView,
                GameViewType = viewType,
                Event = EventType.OnAttached
            };

            return nextType;
        }

		public static GameViewControllerEventArgs LockViewChanged(GameView currentView)
		{
			GameViewTypes viewType = GameViewTypes.Unspecified;
			if (currentView != null)
			{
				viewType = currentView.Type;
			}

			GameViewControllerEventArgs nextType = new GameViewControllerEventArgs()
			{
				GameView = currentView,
				GameViewType = viewType,
                Event = EventType.LockViewChanged
			};
            
			return nextType;
		}
	}
	#endregion
}
