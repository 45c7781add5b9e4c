/*
 * Level logic uses it to start lockdown through the global LockdownSystem, ignoring the triggerer.
 */
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class LockDownTriggerable : TriggerableAction
    {
        public override void TriggerAction(ActorController triggerer = null)
        {
            LockdownSystem.StartLockdown();
        }
    }
}
