/*
 * Tracks registered menu views and switches between them one at a time, keeping a back stack of
 * earlier views. A switch goes through ShowView: a visible current view is hidden first, and the
 * Hidden event it sends to HandleEvent triggers showing the target. The target's Visible event
 * then ends the transition. While InTransition is set, ChangeView refuses new requests and back
 * handling does nothing. Escape presses and application focus or pause changes are routed to back
 * navigation or game pausing, depending on the play session state.
 */
using System.Collections.Generic;
using UnityEngine;
using static MendelTools;

namespace TalvaTix.UI
{
	public class MenuViewController : ExtendedBehavior, ISubject<CollectionEventArgs<MenuView>>, IObserver<MenuViewEventArgs>
	{
		/// <summary>
		/// Multicast delegate holding collection observers; it is null when none are attached,
		/// which the raise sites check before invoking it.
		/// </summary>
		System.EventHandler<CollectionEventArgs<MenuView>> collectionHandler;

		List<MenuView> _menuViews = new List<MenuView>();
		public List<MenuView> MenuViews { get { return _menuViews; } }
		public MenuView CurrentView { get; private set; }
		public MenuView TargetView { get; private set; }

		/// <summary>
		/// Back stack whose last element is the view PreviousView returns to. For example, after
		/// changing A to B to C it holds [A, B]; one back press shows B and leaves [A].
		/// </summary>
		List<MenuView> _transitionHistory = new List<MenuView>();
		public List<MenuView> TransitionHistory { get { return this._transitionHistory;} set { this._transitionHistory = value; } }

		bool _inTransition;
		public bool InTransition 
		{
			get { return this._inTransition; }
			set { this._inTransition = value; }
		}

		/// <summary>
		/// Only BackButtonPressed checks this flag; ChangeView and PreviousView still run while
		/// locked.
		/// </summary>
		bool _locked;
		public bool Locked { get { return this._locked; } private set { this._locked = value; } }

		public override void Initialize()
		{
			Initialized = true;
		}

		public void Lock()
		{
			// Repeated calls return early, so the log line appears only on an actual state change.
			if (_locked)
				return;
			
			Debug.Log (LogText.UIEvent( "MenuViewController locked"), this);
			_locked = true;
		}

		public void Unlock()
		{
			if (!_locked)
				return;

			Debug.Log (LogText.UIEvent( "MenuViewController unlocked"), this);
			_locked = false;
		}

		void Update()
		{
			// Escape is ignored until the UI manager exists and has finished initializing.
			if (UIManager == null || !UIManager.Initialized)
				return;
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				BackButtonPressed();
			}

		}

		#region MenuViews
		// Menu view functionality

		public void RegisterMenuView(MenuView view, bool notify = true)
		{
			// Duplicates are ignored, so an already registered view raises no events. Observers
			// receive ItemAdded, then CollectionChanged, each with its own array snapshot; passing
			// notify as false suppresses both.
			if (!MenuViews.Contains(view))
			{
				MenuViews.Add(view);
				if (collectionHandler != null && notify)
				{
					collectionHandler(this, CollectionEventArgs<MenuView>.ItemAdded( view, MenuViews.ToArray()) );
					collectionHandler(this, CollectionEventArgs<MenuView>.CollectionChanged(MenuViews.ToArray()) );
				}
			}
		}

		public void DeregisterMenuView(MenuView view, bool notify = true)
		{
			// Unregistered views are ignored; otherwise the same two events follow as on
			// registration, with ItemRemoved first.
			if (MenuViews.Contains(view))
			{
				MenuViews.Remove(view);
				if (collectionHandler != null && notify)
				{
					collectionHandler(this, CollectionEventArgs<MenuView>.ItemRemoved( view, MenuViews.ToArray()) );
					collectionHandler(this, CollectionEventArgs<MenuView>.CollectionChanged(MenuViews.ToArray()) );
				}
			}
		}

		public void ChangeView(MenuView newView, bool clearHistory = false)
		{
			// Requests made during a running transition are dropped, not queued.
			if (InTransition)
			{
                if (TargetView != null)
                    Debug.Log(LogText.UIEvent("Unable to change view while InTransition" + TargetView));
                else
                    Debug.Log(LogText.UIEvent("Unable to change view while InTransition"));
                return;
			}
			// With clearHistory the outgoing view is not recorded, so back navigation cannot
			// return past this point.
			if (clearHistory)
			{
				TransitionHistory.Clear();
			}
			else
			{
				if (CurrentView != null)
					TransitionHistory.Add(CurrentView);
			}
            if (CurrentView != null)
                Debug.Log("Changing Menu view: " + CurrentView + " => " + newView);
            else
                Debug.Log("Changing Menu view:  => " + newView);
			ShowView(newView);
		}

		void ShowView(MenuView newView)
		{
			// InTransition stays set until a Visible event reaches HandleEvent, or until the
			// immediate check below completes the switch.
			TargetView = newView;
			InTransition = true;
			// A visible current view must finish hiding first; this controller listens for its
			// Hidden event and continues from there.
			if (CurrentView != null && CurrentView.Visible)
			{
				CurrentView.Attach(this);
				CurrentView.Hide();
			}
			else 
			{
				TargetView.Attach(this);
				TargetView.Show();
				// no Visible event comes when the view was visible already or, being disabled, stays hidden
				if (InTransition && (TargetView.Visible || !TargetView.gameObject.activeSelf))
				{
					TargetView.Detach(this);
					CurrentView = TargetView;
					InTransition = false;
				}
			}
		}

        /// <summary>
        /// Shows the last history entry directly through ShowView, so the view being left is not
        /// pushed onto the history. Unlike ChangeView, it does not check InTransition itself.
        /// </summary>
        public void PreviousView()
        {
            if (TransitionHistory.Count > 0)
            {
                ShowView(TransitionHistory[TransitionHistory.Count - 1]);
                TransitionHistory.RemoveAt(TransitionHistory.Count - 1);
            }
        }

		public void Attach(IObserver<CollectionEventArgs<MenuView>> observer)
		{
			// Removing before adding keeps an observer subscribed only once even if it is attached
			// repeatedly; the observer then gets the current list right away as an Attached event.
			collectionHandler -= observer.HandleEvent;
			collectionHandler += observer.HandleEvent;
			observer.HandleEvent(this, CollectionEventArgs<MenuView>.Attached(MenuViews.ToArray()));
		}

		public void Detach(IObserver<CollectionEventArgs<MenuView>> observer)
		{
			collectionHandler -= observer.HandleEvent;
		}

		public void HandleEvent(object sender, MenuViewEventArgs args)
		{
			if (InTransition)
			{
				MenuView view = sender as MenuView;
				// Once CurrentView is cleared, the nested ShowView call takes the branch that
				// shows the target.
				if (args.Event == MenuViewEventArgs.EventType.Hidden && view == CurrentView)
				{
					CurrentView.Detach(this);
					CurrentView = null;
					TargetView.Attach(this);
					ShowView(TargetView);
				}
				// Events from views other than the current or target view, or events arriving
				// outside a transition, are ignored.
				if (args.Event == MenuViewEventArgs.EventType.Visible && view == TargetView)
				{
					TargetView.Detach(this);
					CurrentView = TargetView;
					InTransition = false;
				}
			}
		}
		#endregion

		public void ClearTransitionHistroyAndCurrentView()
		{
			
			TransitionHistory.Clear ();
			CurrentView = null;
		}

        public void BackButtonPressed()
        {
            // No back handling happens before the game instance is ready, during a scene load, or
            // before a play session starts.
            if (GameInstance.Current == null || !GameInstance.Current.Initialized || MendelTools.SceneLoader.State == SceneLoader.SceneLoaderState.Loading || PlaySession.CurrentState == PlaySessionState.Unstarted)
                return;
            if (Locked || InTransition)
            {
                Debug.Log(LogText.UIEvent("BackButton: Menu in transition or locked"));
                return;
            }
			#region PlaySessionState.InProgress
            if (PlaySession.CurrentState == PlaySessionState.InProgress)
            {
                // During play, the first press pauses the game; later presses walk back through
                // the history and, once it is empty, resume the game.
                if (PlaySession.CurrentState == PlaySessionState.InProgress && !UIManager.PauseMenu.Paused)
                {
                    Debug.Log(LogText.UIEvent("BackButton: Menu in transition or locked"));
                    UIManager.PauseGame();
                    return;
                }
                if (TransitionHistory.Count > 0)
                {
                    Debug.Log(LogText.UIEvent("BackButton: Transition history count " + TransitionHistory.Count + " previous view!"));
                    PreviousView();
                }
                else if (UIManager.PauseMenu.Paused)
                {
                    Debug.Log(LogText.UIEvent("BackButton: Transition history count " + TransitionHistory.Count + " resume game!"));
                    UIManager.PauseMenu.ResumeGamePressed();
                }
            }
			#endregion
			#region PlaySessionState.MainMenu
			else if (PlaySession.CurrentState == PlaySessionState.MainMenu)
            {
				// In the main menu a press only walks back; with an empty history it does nothing.
				Debug.Log(LogText.UIEvent("BackButton: Transition history count " + TransitionHistory.Count + " previous view!"));
				if (TransitionHistory.Count > 0)
				{
					PreviousView();
				}
            }
			#endregion
        }

        /// <summary>
        /// Losing focus and being paused both go through PauseIfGameIsRunning; regaining focus is
        /// passed to the pause menu when a UI manager exists.
        /// </summary>
        void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                Debug.Log(LogText.System("Application lost focus pausing the game"));
                PauseIfGameIsRunning();
            }
            else if (UIManager != null)
            {
                UIManager.PauseMenu.ApplicationRegainFoucs();
            }
        }
        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                Debug.Log(LogText.System("Application paused, pausing the game"));
                PauseIfGameIsRunning();
            }
            else if (UIManager != null)
            {
                UIManager.PauseMenu.ApplicationRegainFoucs();
            }

        }

        public void PauseIfGameIsRunning()
        {
            // Never pauses in the editor, outside an in-progress session, when already paused, or
            // while the debug console is visible.
            if (!Application.isEditor && PlaySession.CurrentState == PlaySessionState.InProgress && !UIManager.PauseMenu.Paused)
            {
                if (DebugConsole.Visible)
                    return;
                    UIManager.PauseGame();
            }
        }
    }
}
