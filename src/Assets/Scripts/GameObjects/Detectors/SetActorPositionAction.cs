/*
 * Teleports an actor to a waypoint's position when triggered, logging the move first; the actor is
 * TargetActor or, failing that, the triggerer.
 */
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
            ActorController actor = TargetActor;
            if(actor == null && triggerer != null)
            {
                actor = triggerer;
            }

            // Both an actor and a waypoint are required; if either is missing the trigger is
            // silently ignored.
            if (actor != null && TargetPosition != null)
            {
                Debug.Log(LogText.Gameplay("Teleporting " + actor.Character + " to waypoint " +  TargetPosition.name), TargetPosition);
                actor.Teleport(TargetPosition.transform.position);
            }
        }
    }
}
