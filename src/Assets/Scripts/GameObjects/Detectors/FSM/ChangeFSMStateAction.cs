/*
 * Switches a finite state machine to a target state when triggered, unless its current state is in
 * an ignore list.
 */
using UnityEngine;
using TalvaTix;

namespace TalvaTix.FSM
{
    public class ChangeFSMStateAction : TriggerableAction
    {
        public FiniteStateMachine StateMachine;
        public BaseState TargetState;

        public BaseState[] IgnoreIfActiveState;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Any listed state equal to the machine's current state cancels the change; null
            // entries are skipped. Example: the ignore list is [Idle, null] and the current state
            // is Idle, so nothing changes.
            if (IgnoreIfActiveState != null && IgnoreIfActiveState.Length > 0)
            {
                for (int i = 0; i < IgnoreIfActiveState.Length; i++)
                {
                    if (IgnoreIfActiveState[i] == null) continue;
                    if (StateMachine != null && IgnoreIfActiveState[i] == StateMachine.CurrentState)
                    {
                        return;
                    }
                }
            }

            if (StateMachine != null)
            {
                StateMachine.ChangeState(TargetState);
            }
            else
            {
                // A missing machine is only logged; no state is changed.
                Debug.LogError(LogText.System("Given state machine was null!"));
            }
        }
    }
}
