/*
 * Holds a target actor, a tag and a flag but overrides no trigger behaviour; its validation
 * registers no issues.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetNPCHidingAction : TriggerableAction, IValidatable
    {
        [Header("THIS CLASS IS UNSUPPORTED!")]
        public ActorController TargetActor;
        public MarkedObjectTag MarkedWith;

        public bool SetTo;

        public void AssertVariableDataIsValid()
        {
        }
    }
}
