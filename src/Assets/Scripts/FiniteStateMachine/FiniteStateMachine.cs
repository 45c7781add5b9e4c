/*
 * Runs one BaseState at a time on a Unity component. Enabling it enters EntryState, each Update
 * calls the current state's Excecute, and ChangeState exits the old state before entering the new
 * one. After each change to a non-null state, attached observers receive a state-exited event and
 * then a state-changed event. A new observer also gets an attach event carrying the current state.
 * Disabling exits and clears the current state, so the next enable enters EntryState again.
 */
using System;
using UnityEngine;

namespace TalvaTix.FSM
{
    public class FiniteStateMachine : ExtendedBehavior, ISubject<StateMachineEventArgs>
    {

        private BaseState _currentState;
        /// <summary>
        /// Set by ChangeState to whatever was current before the change, including null; OnDisable
        /// does not clear it.
        /// </summary>
        private BaseState _previousState;

        private EventHandler<StateMachineEventArgs> handler;

        public BaseState CurrentState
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

        public BaseState PreviousState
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
        /// State entered by OnEnable and Initialize; when null, enabling leaves the machine with no
        /// current state.
        /// </summary>
        public BaseState EntryState;

        protected override void OnEnable()
        {
            base.OnEnable();
            // Initialize already switches to EntryState when it is set, so the check below avoids
            // a second exit and re-entry of the same state.
            Initialize();
            if (EntryState != null)
            {
                if (CurrentState != EntryState) { this.ChangeState(EntryState); }
            }
            else
            {
                // With no EntryState, this exits any current state and leaves CurrentState null
                // without notifying observers.
                this.ChangeState(null);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clearing CurrentState stops Update from executing it and lets the next OnEnable
            // enter EntryState afresh.
            if(CurrentState != null) { CurrentState.Exit(); CurrentState = null; }
        }

        public void Update()
        {
            if (CurrentState != null)
            {
                ExcuteState(CurrentState);
            }
        }

        public override void Initialize()
        {
            Initialized = true;
            if(EntryState != null)
            {
                this.ChangeState(EntryState);
            }
        }

        public void ChangeState(BaseState newState)
        {
            if (CurrentState != null)
                ExitState(CurrentState);

            PreviousState = CurrentState;

            CurrentState = newState;

            if (CurrentState == null)
            {
                // A null target ends here: the old state has been exited, but nothing is logged,
                // entered or reported to observers.
                return;
                
            }

            if(PreviousState != null)
            {
                Debug.Log(LogText.Audio(this.GetType().ToString() + " : state change " + PreviousState.name + " => " + newState.name));
            }else
            {
                Debug.Log(LogText.Audio(this.GetType().ToString() + " : state change => " + newState.name));
            }

            newState.SetTargetFSM(this);
            if (CurrentState != null)
            {
                EnterState(CurrentState);
            }else
            {
                Debug.Log("given state was null");
            }

            //Notify observers that the state was changed
            if (handler != null)
            {
                // Observers get the exit event first and the change event second; PreviousState is
                // null on the first change.
                handler(this, StateMachineEventArgs.StateExited(PreviousState));
                handler(this, StateMachineEventArgs.StateChanged(CurrentState));
            }
        }

        void EnterState(BaseState state)
        {
            // Unlike Excecute and Exit, an exception from Enter is not caught here and propagates
            // out of ChangeState.
            CurrentState.Enter();
        }

        void ExcuteState(BaseState state)
        {
            try
            {
                // Exceptions are logged by message only, so Update keeps calling the state on
                // following frames.
                CurrentState.Excecute();
            }
            catch (Exception e)
            {
                Debug.LogError(LogText.System(e.Message));
            }
        }

        void ExitState(BaseState state)
        {
            try
            {
                // Catching here lets ChangeState carry on to the new state even if the old one
                // throws while exiting.
                CurrentState.Exit();
            }
            catch (Exception e)
            {
                Debug.LogError(LogText.System(e.Message));
            }
        }

        #region OBSERVER_PATTERN_IMPLEMENTATION
        //Assign observers to the handler
        public void Attach(IObserver<StateMachineEventArgs> observer)
        {
            if (observer == null)
            {
                Debug.LogError(GetType().Name + "attempted to attach null-observer", this);
                return;
            }
            // Removing before adding keeps a repeated Attach from subscribing the same observer
            // twice.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            // Only the observer being attached is told the current state right away, and that
            // state may be null.
            observer.HandleEvent(this, StateMachineEventArgs.OnAttachEvent(CurrentState));
        }

        //Detach observers from the evenhandler.
        public void Detach(IObserver<StateMachineEventArgs> observer)
        {
            handler -= observer.HandleEvent;

        }

        #endregion

    }
}
