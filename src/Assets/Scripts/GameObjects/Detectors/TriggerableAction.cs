// One thing the level logic does when the Triggerable on the same GameObject is triggered; each *Action overrides TriggerAction.
using UnityEngine;

namespace TalvaTix
{
    public class TriggerableAction : ExtendedBehavior
    {
        public virtual void TriggerAction(ActorController triggerer = null)
        {
            Debug.Log(LogText.Triggerable(GetType().Name + " on " + name + (triggerer != null ? " for " + triggerer.name : "")), this);
        }
    }
}
