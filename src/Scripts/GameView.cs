/*
 * Defines the base behaviour for switchable game views and the event messages they send. On enable
 * and disable a view registers with or deregisters from the shared view controller, and its camera
 * is switched on or off. Observers subscribe through Attach and are told the current state at
 * once. Later state changes made through ChangeState are broadcast to every attached observer.
 */
using UnityEngine;
using System.Collections;
using System;
using static MendelTools;

namespace TalvaTix
{
    public class GameViewEventArgs : EventArgs
    {
        /// <summary>
        /// Attached is sent only to the observer that just subscribed, and StateChanged to all of
        /// them.
        /// </summary>
        public enum EventType { Attached, StateChanged };
        public EventType Event { get; private set; }
        public GameViewState ViewState { get; private set; }

        public static GameViewEventArgs Attach(GameViewState state)
        {
            GameViewEventArgs msg = new GameViewEventArgs { Event = EventType.Attached, ViewState = state };
            return msg;
        }
        public static GameViewEventArgs StateChanged(GameViewState state)
        {
            GameViewEventArgs msg = new GameViewEventArgs { Event = EventType.StateChanged, ViewState = state };
            return msg;
        }
    }

    /// <summary>
    /// Base class for other views. 
    /// </summary>
    public class GameView : ExtendedBehavior
    {
        public GameViewTypes Type;
        public Camera GameViewCamera;

        public bool StartView;
        

        private EventHandler<GameViewEventArgs> handler;
        private GameViewState _currentState;

        public bool IsCurrentView { get { return MendelTools.GameViewController.CurrentView == this; } }

        public virtual void DeactivateCamera()
        {
            // A monitor view has no single camera of its own, so the monitor system switches its
            // cameras instead.
            if (Type != GameViewTypes.MonitorView)
            {
                if (GameViewCamera != null)
                {
                    GameViewCamera.gameObject.SetActive(false);
                }
            }
            else
            {
                MendelTools.MonitorSystem.DeactivateMonitorCameras();
            }
        }

        public virtual void ActivateCamera()
        {
            if (Type != GameViewTypes.MonitorView)
            {
                if (GameViewCamera != null)
                {
                    GameViewCamera.gameObject.SetActive(true);
                }
            }
            else
            {
                MendelTools.MonitorSystem.ShowSelectedMonitorCamera();
            }
        }

        private IEnumerator ActivateSelectedMonitorCamAtEndOfFrame()
        {
            yield return null;
            MendelTools.MonitorSystem.ShowSelectedMonitorCamera();
        }

        /// <summary>
        /// Switches the view controller to this view.
        /// </summary>
        public virtual void ShowGameView()
        {
            // A view in the Disabled state, or any view before the controller is initialized,
            // cannot be switched to, and the call does nothing.
            if (!MendelTools.GameViewController.Initialized || CurrentState == GameViewState.Disabled  )
            {
                return;
            }

           Debug.Log(LogText.System("Change game view! " + this.name), this);

            MendelTools.GameViewController.SetView(this);
        }

        protected virtual void Awake()
        {
            // Turning the camera off in Awake means a view's camera starts off until it is
            // activated.
            DeactivateCamera();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Registration is skipped while the controller is not initialized, so a view enabled
            // before then is not registered by this call.
            if (MendelTools.GameViewController.Initialized)
            {
                MendelTools.GameViewController.RegisterView(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (MendelTools.GameViewController.Initialized)
            {
                MendelTools.GameViewController.DeregisterView(this);
            }
        }

        public void Attach(IObserver<GameViewEventArgs> observer)
        {
            if (observer == null)
            {
                Debug.LogError(GetType().Name + "attempted to attach null-observer",this);
                return;
            }
            // Removing before adding keeps a twice-attached observer from getting each event
            // twice.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            //Attach message
            observer.HandleEvent(this, GameViewEventArgs.Attach(CurrentState));
        }
        public void Detach(IObserver<GameViewEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        public void ChangeState(GameViewState newState)
        {
            // Setting the state it already has sends no event.
            if(newState != CurrentState)
            {
                CurrentState = newState;
                if (handler != null)
                {
                    handler(this, GameViewEventArgs.StateChanged(CurrentState));
                }
            }
        }

        public GameViewState CurrentState
        {
            get { return _currentState; }
            // The setter is private so that outside code changes the state only through
            // ChangeState, which also notifies observers.
            private set { _currentState = value; }
        }
    }
}
