/*
 * Sets the highlight on actors found by tag and on one directly referenced actor when triggered;
 * either, both or neither may be set.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetActorHighlightAction : TriggerableAction
    {
        public ActorController TargetActor;
        public MarkedObjectTag TargetTag;

        /// <summary>
        /// Applied as it stands, so false removes the highlight.
        /// </summary>
        public bool Highlight;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if (TargetTag != null)
            {
                ActorController[] targetActors = MendelTools.BehaviorRegister.GetAllComponentsMarkedWith<ActorController>(TargetTag);
                for (int i = 0; i < targetActors.Length; i++)
                {
                    ActorController ac = targetActors[i];
                    // Null results from the tag lookup are logged and skipped rather than stopping
                    // the loop.
                    if(ac == null)
                    {
                        Debug.LogError(LogText.SystemError(this.GetType().Name + " : null-entry in found marked objects"));
                        continue;
                    }
                    ac.SetHighlight(Highlight);
                }
            }
            // Runs after the tagged actors whether or not a tag was set.
            if (TargetActor != null)
            {
                TargetActor.SetHighlight(Highlight);
            }
        }
    }
}
