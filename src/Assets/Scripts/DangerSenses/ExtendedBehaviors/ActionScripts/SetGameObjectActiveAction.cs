/*
 * Activates or deactivates GameObjects when triggered, both those marked with a tag and one
 * directly referenced object. Validation flags the component so it does not stay in content
 * unnoticed.
 */
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// This is a special action that will set the active state of a GameObject.    
    /// </summary>
    public class SetGameObjectActiveAction : TriggerableAction, IValidatable
    {
        [HelpBoxAttribute("This Action is for debug purposes only.", HelpBoxMessageType.Warning)]
        [Space(10)]
        public GameObject TargetObject;
        [Tooltip("Deactivates or activates all objects with tag")]
        public MarkedObjectTag TargetTag;
        public bool SetActive = true;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // The tagged objects are handled before the direct reference, and both run when both
            // are set; an object in both sets simply gets the same state twice.
            if (TargetTag != null)
            {
                var targetObjects = MendelTools.BehaviorRegister.GetAllGameObjectsMarkedWith(TargetTag);
                for (int i = 0; i < targetObjects.Length; i++)
                {
                    targetObjects[i].SetActive(SetActive);
                }
            }
            if (TargetObject != null)
            {
                TargetObject.SetActive(SetActive);
            }
        }

        /// <summary>
        /// A debug-only issue is always registered. A missing-reference issue is also added when
        /// TargetObject is null, even if TargetTag is set.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if (TargetObject == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to target object ", this);
            }

            ValidatorIssue.CreateAndRegisterValidatorIssue("SetGameObjectActiveAction is designed for debug uses only, please remove or be prepared to tell why you need this.", this);
        }
    }
}
