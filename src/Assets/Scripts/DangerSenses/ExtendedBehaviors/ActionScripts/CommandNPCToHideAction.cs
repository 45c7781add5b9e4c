/*
 * On trigger this action only logs an error; it issues no command to any actor, whatever its
 * fields hold.
 */
using UnityEngine;

namespace TalvaTix
{
    public class CommandNPCToHideAction : TriggerableAction
    {        
        public ActorController TargetActor;        
        public HidingSpot HidingSpot;
        public bool Run;

        public override void TriggerAction(ActorController triggerer = null)
        {
            Debug.LogError("CommandNPCToHideAction IS NOT SUPPORTED ANYMORE tell if this is a problem");
        }
    }
}
