/*
 * Fires a Triggerable when a powered machine event of the required kind and machine type arrives.
 * The event comes from targetMachine, or from the power system when targetMachine is empty.
 * Subscriptions follow enable and disable.
 */
using System;

namespace TalvaTix
{
    public class PoweredMachineEventsListener : ExtendedBehavior, IObserver<PoweredMachineEventArgs>
    {

        public PoweredMachineEventArgs.EventType RequireEvent = PoweredMachineEventArgs.EventType.PoweredUp;
        [UnityEngine.Tooltip("Leave empty for any")]
        public PoweredMachine targetMachine;
        public MachineType RequireType;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();
            // targetMachine is read again in OnDisable. Changing it while enabled makes OnDisable
            // detach from a different source.
            if (targetMachine == null)
            {
                MendelTools.PowerSystem.Attach(this);
            }
            else
            {
                targetMachine.Attach(this);
            }


        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (targetMachine == null)
            {
                MendelTools.PowerSystem.Detach(this);
            }
            else
            {
                targetMachine.Detach(this);
            }
        }

        public void HandleEvent(object sender, PoweredMachineEventArgs args)
        {
            if (args.Event == RequireEvent)
            {
                // Unspecified accepts any machine type. Otherwise the event's Machine must equal
                // RequireType, even when a specific targetMachine is observed.
                if (args.Machine == RequireType || RequireType == MachineType.Unspecified)
                {
                    if (NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
                }
            }


        }
    }
}
