/*
 * Implements one state of a finite state machine. It records which machine owns it and reports
 * whether it is that machine's current state. Enter, Excecute and Exit are empty hooks for
 * subclasses to override. ForceState switches the owning machine to this state during play, first
 * finding a FiniteStateMachine among its parents if no machine has been set.
 */
using UnityEngine;


namespace TalvaTix.FSM
{
    public class BaseState : ExtendedBehavior
    {
        public FiniteStateMachine CurrentFSM { get; private set; }


        public bool IsCurrentState
        {
            get
            {
                // Compares by reference against the owning machine's current state, so it needs
                // CurrentFSM to be set first.
                return CurrentFSM.CurrentState == this;
            }
        }

        public virtual void Enter()
        {

        }

        public virtual void Excecute()
        {

        }

        public virtual void Exit()
        {

        }

        /// <summary>
        /// Sends informaton to the state about the machine to which the state is assigne.
        /// </summary>
        /// <param name="stateMachine">The state machine.</param>
        public void SetTargetFSM(FiniteStateMachine stateMachine)
        {
            // This only logs. The assignment below still runs, so the state is rebound to the new
            // machine even while the old machine holds it as current.
            if (CurrentFSM != null && CurrentFSM.CurrentState == this && CurrentFSM != stateMachine) { UnityEngine.Debug.LogError(LogText.System(GetType().Name + ": State is being assigned as current state for a new state machine while being active state in another, this will cause unintended behavior!")); }

            CurrentFSM = stateMachine;
        }
        
        public void ForceState()
        {
            // Outside play mode the method returns here, so ChangeState is never reached.
            if (!Application.isPlaying)
            {
                Debug.LogError(LogText.System(GetType().Name + ": Game must be in playmode for this to work"));
                return;

            }

            if (CurrentFSM == null)
            {
                // Searches this object and then its parents for the nearest machine. A machine
                // found here is kept for later calls.
                CurrentFSM = GetComponentInParent<FiniteStateMachine>();

                if(CurrentFSM == null) { UnityEngine.Debug.LogError(LogText.AudioError(GetType().Name + ": CurrentFSM was null, attempted to find AudioFSM from parent but failed.")); return; }
            }

            // The machine itself does the switch, so the previous state's Exit and this state's
            // Enter run however ChangeState orders them.
            CurrentFSM.ChangeState(this);
        }
    }
}
