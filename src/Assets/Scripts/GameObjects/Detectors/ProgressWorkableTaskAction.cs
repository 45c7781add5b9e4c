/*
 * Adds a fixed amount of work to a task when triggered; does nothing without a task.
 */
using UnityEngine;
using TalvaTix;

namespace TalvaTix
{
    public class ProgressWorkableTaskAction : TriggerableAction
    {
        public BaseTask TargetTask;
        /// <summary>
        /// Work added on each trigger, 1 by default.
        /// </summary>
        public float Amount = 1f;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(TargetTask != null)
            {
                TargetTask.ProgressWork(Amount);
            }

        }
    }
}
