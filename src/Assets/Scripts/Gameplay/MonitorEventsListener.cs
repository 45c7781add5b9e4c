/*
 * Turns monitor events into a call on NotifyTriggerable. While enabled, it observes TargetCamera,
 * or the shared MendelTools.MonitorSystem when no camera is set. It triggers whenever the received
 * event type equals RequireEvent.
 */
using UnityEngine;

namespace TalvaTix
{
    public class MonitorEventsListener : ExtendedBehavior, IObserver<MonitorEventArgs>
    {

        public MonitorEventArgs.EventType RequireEvent = MonitorEventArgs.EventType.MonitorSelected;
        public MonitorCamera TargetCamera;
        public Triggerable NotifyTriggerable;

        /// <summary>
        /// Takes effect only when RequireEvent is MonitorSelected and a TargetCamera is set; see
        /// HandleEvent.
        /// </summary>
        public bool CheckOnAttach = false;

        protected override void OnEnable()
        {
            base.OnEnable();

            if (TargetCamera != null) { TargetCamera.Attach(this); }
            else
            {
                MendelTools.MonitorSystem.Attach(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Detaches from the same subject OnEnable chose, so TargetCamera should not be changed
            // while the component is enabled.
            if (TargetCamera != null)
            {
                TargetCamera.Detach(this);
            }
            else
            {
                MendelTools.MonitorSystem.Detach(this);
            }
        }

        public void HandleEvent(object sender, MonitorEventArgs args)
        {
            if (CheckOnAttach && RequireEvent == MonitorEventArgs.EventType.MonitorSelected && args.Event == MonitorEventArgs.EventType.MonitorSelected)
            {
                // If the camera already reports being selected, this triggers once and returns, so
                // the general check below does not trigger a second time.
                if (TargetCamera != null && TargetCamera.IsSelected)
                {
                    if (NotifyTriggerable != null)
                    {
                        NotifyTriggerable.Trigger();
                    }
                    return;
                }
            }


            if (args.Event == RequireEvent && NotifyTriggerable != null)
            {
                NotifyTriggerable.Trigger();
            }
        }
    }
}
