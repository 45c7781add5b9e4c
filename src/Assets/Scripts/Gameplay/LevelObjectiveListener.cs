/*
 * Fires a Triggerable when a level objective reaches a required state. With a TargetObjective set,
 * it observes that objective for both state events and its initialization event, and on
 * initialization it checks the objective's current state once. With no target, it observes the
 * level objective system as a whole. Matching events are ignored while nightfall is active.
 */
using System;

namespace TalvaTix
{
    public class LevelObjectiveListener : ExtendedBehavior, IObserver<LevelObjectiveEventArgs>, IObserver<InitializationEventArgs>
    {

        public LevelObjectiveEventArgs.EventType RequireEvent = LevelObjectiveEventArgs.EventType.StateChanged;
        [UnityEngine.Tooltip("Leave empty for any")]
        public LevelObjective TargetObjective;
        public LevelObjectiveState RequireState = LevelObjectiveState.Completed;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (TargetObjective != null)
            {
                // The casts choose which observer interface each subscription uses, because the
                // class implements two of them.
                TargetObjective.Attach(this as IObserver<LevelObjectiveEventArgs>);
                TargetObjective.Attach(this as IObserver<InitializationEventArgs>);
            }
            else
            {
                // With no target set, events for any objective arrive from the system.
                MendelTools.LevelObjectiveSystem.Attach(this);
            }


        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (TargetObjective != null)
            {
                TargetObjective.Detach(this);
            }
            else
            {
                MendelTools.LevelObjectiveSystem.Detach(this);
            }
        }

        /// <summary>
        /// Reads TargetObjective.State directly, so a target must be set. The check ignores
        /// RequireEvent, the session state and nightfall.
        /// </summary>
        public void InitialCheck()
        {
            if (TargetObjective.State == RequireState) { if (NotifyTriggerable != null) { NotifyTriggerable.Trigger(); } }
        }

        public void HandleEvent(object sender, LevelObjectiveEventArgs args)
        {
            bool result = false;

            // For these two kinds, events outside an in-progress session return early. Other kinds
            // are matched regardless of session state.
            if (RequireEvent == LevelObjectiveEventArgs.EventType.StateChanged || RequireEvent == LevelObjectiveEventArgs.EventType.ExitState)
            {
                if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) { return; }
            }

            if (args.Event == RequireEvent)
            {
                // Example: with RequireState Completed, a matching event whose ObjectiveState is
                // Completed gives true, and any other state gives false.
                result = (args.ObjectiveState == RequireState);
            }

            if (result)
            {
                // A match that arrives during nightfall is logged and dropped, not deferred.
                if (MendelTools.NightFallSystem.NightFallActive)
                {
                    UnityEngine.Debug.Log(LogText.Gameplay(GetType().Name + " : " + name + " could not trigger because Nightfall was active!"));
                    return;
                }

                if (NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
            }


        }

        public void HandleEvent(object sender, InitializationEventArgs args)
        {
            if (args.Event == InitializationEventArgs.EventType.Initialized)
            {
                InitialCheck();
            }
        }
    }
}
