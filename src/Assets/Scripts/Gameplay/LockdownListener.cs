/*
 * Fires a Triggerable when a lockdown event of the required kind arrives. The event comes from one
 * chosen LockdownMachine, or from the lockdown system as a whole when requiredTarget is empty. No
 * session or nightfall state is checked.
 */
using System;

namespace TalvaTix
{
    public class LockdownListener : ExtendedBehavior, IObserver<LockdownEventArgs>
    {

        public LockdownEventArgs.EventType RequiredEvent = LockdownEventArgs.EventType.StartLockdown;
        [UnityEngine.Tooltip("Leave empty for listen to any lockdown")]
        public LockdownMachine requiredTarget;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();
            // requiredTarget is read again in OnDisable. Changing it while the component is
            // enabled makes OnDisable detach from a different source than the one attached here.
            if (requiredTarget != null)
            {
                requiredTarget.Attach(this);
            }
            else
            {
                MendelTools.LockdownSystem.Attach(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (requiredTarget != null)
            {
                requiredTarget.Detach(this);
            }
            else
            {
                MendelTools.LockdownSystem.Detach(this);
            }
        }

        public void HandleEvent(object sender, LockdownEventArgs args)
        {
            // Only the event kind is compared. Which machine sent the event decides nothing beyond
            // the subscription.
            bool result = false;
            if (args.Event == RequiredEvent)
            {
                result = true;
            }

            if (result && NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }

        }
    }
}
