/*
 * Fires a Triggerable on play session events of the required kind, observing the play session
 * while enabled. With Negate set, it fires on every session event of any other kind instead.
 */
using UnityEngine;

namespace TalvaTix
{
    public class PlaySessionEventsListener : ExtendedBehavior, IObserver<PlaySessionEventArgs>
    {

        public PlaySessionEventArgs.EventType RequireEvent = PlaySessionEventArgs.EventType.SessionStarted;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        [UnityEngine.Tooltip("Negates the result")]
        public bool Negate = false;

        public void HandleEvent(object sender, PlaySessionEventArgs args)
        {

            // Example with the default SessionStarted: only a SessionStarted event gives true,
            // before negation is applied.
            var result = args.Event == RequireEvent;

            //If Negate set true negate the result
            if (Negate) { result = !result; }


            if (result && NotifyTriggerable) { NotifyTriggerable.Trigger(); }

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.PlaySession.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.PlaySession.Detach(this);
        }
    }
}
