/*
 * Turns the hide, hurry-up, draw-instructions and stop-go commands on or off for actors found by
 * tag and for one directly referenced actor.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetActorCommandAction : TriggerableAction
    {
        public ActorController TargetActor;
        public MarkedObjectTag TargetTag;

        /// <summary>
        /// Each flag is applied as it stands, so false disables that command; all four start true.
        /// </summary>
        public bool StopGo = true;
        public bool Hide = true;
        public bool DrawInstructions = true;
        public bool HurryUp = true;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Tagged actors are handled first, then the direct actor. Both can apply in one
            // trigger, and an actor reached both ways just receives the same values twice.
            if (TargetTag != null)
            {
                ActorController[] targetActors = MendelTools.BehaviorRegister.GetAllComponentsMarkedWith<ActorController>(TargetTag);
                for (int i = 0; i < targetActors.Length; i++)
                {
                    ActorController ac = targetActors[i];
                    // Null entries from the tag lookup are logged and skipped, so the remaining
                    // actors are still updated.
                    if(ac == null)
                    {
                        Debug.LogError(LogText.SystemError(this.GetType().Name + " : null-entry in found marked objects"));
                        continue;
                    }
                    ac.SetHideAvailable(Hide);
                    ac.SetHurryUpAvailable(HurryUp);
                    ac.SetDrawInstructionsAvailable(DrawInstructions);
                    ac.SetStopGoAvailable(StopGo);
                }
            }
            if (TargetActor != null)
            {
                TargetActor.SetHideAvailable(Hide);
                TargetActor.SetHurryUpAvailable(HurryUp);
                TargetActor.SetDrawInstructionsAvailable(DrawInstructions);
                TargetActor.SetStopGoAvailable(StopGo); 
            }
        }
    }
}
