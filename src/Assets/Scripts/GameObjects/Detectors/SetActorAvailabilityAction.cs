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
            if(targetActor == null && triggerer != null)
            {
                targetActor = triggerer;
            }

            if (targetActor != null)
            {
                targetActor.SetAvailable(Available, Highlight);
            }
        }
    }

}
