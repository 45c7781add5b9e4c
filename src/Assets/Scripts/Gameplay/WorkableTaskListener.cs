/*
 * Fires a Triggerable when the assigned task raises the required event, passing along the worker
 * from the event. A matching event is logged and dropped if the play session is not in progress or
 * nightfall is active. If workable is empty, nothing is subscribed.
 */
using System;

namespace TalvaTix
{
    public class WorkableTaskListener : ExtendedBehavior, IObserver<TaskEventArgs>
    {

        public TaskEventArgs.EventType RequireEvent = TaskEventArgs.EventType.Finished;

        public BaseTask workable;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();

            if (workable != null) { workable.Attach(this); }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (workable != null) { workable.Detach(this); }
        }

        public void HandleEvent(object sender, TaskEventArgs args)
        {
            bool result = false;

            if (RequireEvent == args.Event)
            {
                result = true;

            }

            if (result)
            {
                // The session check comes before the nightfall check, so when both fail only the
                // session message is logged.
                if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                {
                    UnityEngine.Debug.Log(LogText.Gameplay(GetType().Name + " : " + name + " could not trigger because playsession was not in progress!"));
                    return;
                }

                if (MendelTools.NightFallSystem.NightFallActive)
                {
                    UnityEngine.Debug.Log(LogText.Gameplay(GetType().Name + " : " + name + " could not trigger because Nightfall was active!"));
                    return;
                }

                // Uses the Trigger overload that takes the worker carried by the event.
                if (NotifyTriggerable != null) { NotifyTriggerable.Trigger(args.Woker); }

            }

        }
    }
}
