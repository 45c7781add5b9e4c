/*
 * Triggerable action configured with a target task and a Complete flag, both set as public fields.
 */
using UnityEngine;

namespace TalvaTix
{
    public class SetWorkableTask : TriggerableAction
    {
        public BaseTask TargetTask;
        public bool Complete;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if (TargetTask != null)
            {
            }
        }
    }
}
