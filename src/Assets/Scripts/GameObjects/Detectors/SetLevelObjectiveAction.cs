/*
 * Sets level objectives to a chosen state, both on every objective found through a tag and on one
 * direct reference. Validation runs only for enabled components on active objects. It then
 * requires at least one of the two targets.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetLevelObjectiveAction : TriggerableAction, IValidatable
    {
        [Tooltip("Target objective")]
        public LevelObjective TargetObjective;
        [Tooltip("Target objective(s) with specified tag (Cross-scene)")]
        public MarkedObjectTag TargetTag;

        [Tooltip("Set state of the target objective(s) to this when triggered")]
        public LevelObjectiveState SetState = LevelObjectiveState.Completed;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(TargetTag != null)
            {
                GameObject[] gs = MendelTools.BehaviorRegister.GetAllGameObjectsMarkedWith(TargetTag);
                for (int i = 0; i < gs.Length; i++)
                {
                    // Tagged objects without a LevelObjective are skipped.
                    LevelObjective lo = gs[i].GetComponent<LevelObjective>();
                    if(lo != null)
                    lo.ChangeState(SetState, true);
                }
            }

            if (TargetObjective != null)
            {
                // Only the direct objective's change is logged.
                Debug.Log(LogText.Gameplay(TargetObjective.name + " objective set to " + SetState), this);
                TargetObjective.ChangeState(SetState, true);
            }
        }

        public void AssertVariableDataIsValid()
        {
            // Disabled or inactive actions are not validated, so they never raise the
            // missing-target issue.
            if (!this.enabled || !this.gameObject.activeInHierarchy)
            {
                return;
            }

            if (TargetObjective == null && TargetTag == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("TargetObjective and MarkedWith are both missing references!", this);
            }
        }
    }
}
