/*
 * Turns highlighting on or off for objectives marked with a tag and for one referenced objective
 * when triggered.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetLevelObjectiveHighlightAction : TriggerableAction
    {
        public LevelObjective TargetObjective;
        public MarkedObjectTag TargetTag;

        public bool Highlight;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if (TargetTag != null)
            {
                LevelObjective[] targetLO = MendelTools.BehaviorRegister.GetAllComponentsMarkedWith<LevelObjective>(TargetTag);
                for (int i = 0; i < targetLO.Length; i++)
                {
                    LevelObjective lo = targetLO[i];
                    // Null entries from the tag lookup are logged and skipped.
                    if (lo == null)
                    {
                        Debug.LogError(LogText.SystemError(this.GetType().Name + " : null-entry in found marked objects"));
                        continue;
                    }
                    lo.SetHighlight(Highlight);
                }
            }

            // Applied after the tagged objectives; both paths can run in the same trigger.
            if (TargetObjective != null)
            {
                TargetObjective.SetHighlight(Highlight);
            }
        }
    }
}
