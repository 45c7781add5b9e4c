/*
 * Fires a Triggerable on nightfall events of the required kind, observing the nightfall system
 * while enabled. With Negate set, it fires on every nightfall event of any other kind instead.
 */
using System;

namespace TalvaTix
{
    public class NightFallEventsListener : ExtendedBehavior, IObserver<NightFallEventArgs>
    {

        public NightFallEventArgs.EventType RequireEvent = NightFallEventArgs.EventType.DayStarts;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        [UnityEngine.Tooltip("Negates the result")]
        public bool Negate = false;

        public void HandleEvent(object sender, NightFallEventArgs args)
        {

            // Example with the default DayStarts: a DayStarts event gives true and any other event
            // gives false, before negation is applied.
            var result = RequireEvent == args.Event;

            //If Negate set true negate the result
            if (Negate) { result = !result; }


            if (result && NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.NightFallSystem.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.NightFallSystem.Detach(this);
        }
    }
}
