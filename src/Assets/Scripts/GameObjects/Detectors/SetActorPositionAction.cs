using TalvaTix;
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class SetActorPositionAction : TriggerableAction
    {
        public ActorController TargetActor;
        public Waypoint TargetPosition;


        public override void TriggerAction(ActorController triggerer = null)
        {
            if(TargetActor == null && triggerer != null)
            {
                TargetActor = triggerer;
            }

            if (TargetActor != null && TargetPosition != null)
            {
                Debug.Log(LogText.Gameplay("Teleporting " + TargetActor.Character + " to waypoint " +  TargetPosition.name), TargetPosition);
                TargetActor.Teleport(TargetPosition.transform.position);
            }
        }
    }
}
