/*
 * Sends a tagged event through BehaviorRegister when triggered and logs the tag's name first; the
 * validator flags a missing tag.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SendTaggedEventAction : TriggerableAction, IValidatable
    {
        public MarkedObjectTag EventTag;
        public override void TriggerAction(ActorController triggerer = null)
        {
            // Without a tag nothing is sent or logged at trigger time.
            if(EventTag != null)
            {
                Debug.Log(LogText.Event("Sending tagged event: " + EventTag.name + " "));
                MendelTools.BehaviorRegister.SendTaggedEvent(this, EventTag);
            }
        }

        public void AssertVariableDataIsValid()
        {
            if(EventTag == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to EventTag", this);
            }
        }
    }
}
