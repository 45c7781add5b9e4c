/*
 * When triggered, passes the Available and Highlight flags to an actor's SetAvailable, using
 * targetActor or, if none is assigned, the triggering actor; with neither, nothing happens.
 */
using UnityEngine;
using TalvaTix;

namespace TalvaTix
{
    public class SetActorAvailabilityAction : TriggerableAction
    {
        public ActorController targetActor;

        public bool Available = true;
        public bool Highlight = true;

        public override void TriggerAction(ActorController triggerer = null)
        {
            ActorController actor = targetActor;
            if(actor == null && triggerer != null)
            {
                actor = triggerer;
            }

            if (actor != null)
            {
                actor.SetAvailable(Available, Highlight);
            }
        }
    }

}
