/*
 * Makes touchable elements interactable or not, both for every tagged object that carries one and
 * for one direct target. The validator flags a setup with neither.
 */
using TalvaTix;
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class SetInteractableAction : TriggerableAction, IValidatable
    {
        public TouchableElement Target;
        public MarkedObjectTag TargetTag;

        public bool Interactable = true;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // The base behaviour runs before any target is changed.
            base.TriggerAction(triggerer);
            if (TargetTag != null)
            {
                GameObject[] gs = MendelTools.BehaviorRegister.GetAllGameObjectsMarkedWith(TargetTag);
                for (int i = 0; i < gs.Length; i++)
                {
                    // Tagged objects without a TouchableElement are skipped silently.
                    TouchableElement te = gs[i].GetComponent<TouchableElement>();
                    if(te != null)
                    {
                        te.Interactable = Interactable;
                    }
                }
            }

            if (Target != null)
            {
                Target.Interactable = Interactable;
                // Only the change to the direct target is logged.
                Debug.Log(LogText.Gameplay("Setting" + Target.name + " interactable to " + Interactable));
            }
        }

        public void AssertVariableDataIsValid()
        {
            if(Target == null && TargetTag == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to target ", this);
            }
        }
    }
}
