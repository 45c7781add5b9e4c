/*
 * Observes MendelTools.BehaviorRegister while enabled and calls NotifyTriggerable whenever a
 * tagged event arrives whose tag equals RequireTag; other event types and tags are ignored.
 */
using System;

namespace TalvaTix
{
    public class TaggedEventListener : ExtendedBehavior, IObserver<TaggedEventArgs>
    {

        public MarkedObjectTag RequireTag;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;


        protected override void OnEnable()
        {
            base.OnEnable();
            // Attaching in OnEnable and detaching in OnDisable keeps a disabled listener from
            // reacting to events.
            MendelTools.BehaviorRegister.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.BehaviorRegister.Detach(this);
        }

        public void HandleEvent(object sender, TaggedEventArgs args)
        {
            if (args.Event == TaggedEventArgs.EventType.TaggedEvent && args.Tag == RequireTag)
            {
                if (NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
            }
        }
    }
}
