/*
 * Fires a Triggerable when player events report the required kind, observing player events while
 * enabled.
 */
using UnityEngine;
using System;

namespace TalvaTix
{
    public class PlayerEventsListener : ExtendedBehavior, IObserver<PlayerEventArgs>
    {

        public PlayerEventArgs.EventType RequireEvent = PlayerEventArgs.EventType.GaveInstructions;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        public Alien AttachedAlien {get; private set;}

        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.PlayerEvents.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.PlayerEvents.Detach(this);
        }

        public void HandleEvent(object sender, PlayerEventArgs args)
        {
            // Only the event kind is compared. No session or nightfall check is made.
            if (RequireEvent == args.Event && NotifyTriggerable != null)
            {
                NotifyTriggerable.Trigger();
            }
        }
    }
}
