/*
 * Kills every living NPC currently inside a given actor detector when triggered.
 */
using UnityEngine;
using TalvaTix;
using static MendelTools;

namespace TalvaTix
{
    public class KillAllInsideActorDetectorAction : TriggerableAction
    {
        [HelpBox("Note: Xeno is unkillable", HelpBoxMessageType.Info)]
        public ActorDetector KillArea;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(KillArea == null)
            {
                // Without a detector nothing is killed; the error is logged against this
                // component.
                Debug.LogError(LogText.Gameplay("No Kill area specified"), this);
                return;
            }

            for (int i = 0; i < KillArea.ActorsInside.Count; i++)
            {
                ActorController actor = KillArea.ActorsInside[i];
                // Actors that are not NPCs or are already dead are left alone.
                if (actor.IsNPC && actor.IsAlive)
                {
                    actor.Die();
                }
            }
        }
    }
}
