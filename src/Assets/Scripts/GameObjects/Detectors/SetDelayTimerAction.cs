/*
 * Starts, pauses or stops a delay timer when triggered, according to the chosen state.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetDelayTimerAction : TriggerableAction
    {
        /// <summary>
        /// Each value maps to exactly one timer call in TriggerAction.
        /// </summary>
        public enum TimerStates
        {
            Started,
            Paused,
            Stopped
        }

        public DelayTimer DelayedTrigger;
        public TimerStates SetTimer;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Nothing happens without a timer reference.
            if (DelayedTrigger != null)
            {
                switch (SetTimer)
                {
                    case TimerStates.Started:
                        DelayedTrigger.StartTimer();
                        break;
                    case TimerStates.Paused:
                        DelayedTrigger.PauseTimer();
                        break;
                    case TimerStates.Stopped:
                        DelayedTrigger.StopTimer();
                        break;
                    // Reached only by a value outside the three named states, which does nothing.
                    default:
                        break;
                }
            }
        }
    }
}
