/*
 * Writes a coloured message to the Unity console when triggered. The message's placeholder tokens
 * are replaced with the GameObject's name and its root's name. The text is formatted according to
 * the chosen category and wrapped in a rich-text colour tag.
 */
using TalvaTix.Utilities;
using UnityEngine;

namespace TalvaTix
{
    [RequireComponent(typeof(Triggerable))]
    public class DebugLogAction : TriggerableAction
    {
        private const string GO_NAME_STRIG = "[NAME]";
        private const string ROOT_GO_NAME_STRIG = "[ROOTNAME]";
        public string Message = "Empty Message";
        public Color Color = Utilities.ColorUtility.hexToColor("acff6b");
        public DebugLogType Type = DebugLogType.System;

        public enum DebugLogType
        {
            System,
            Gameplay,
            Audio,
            UI
        }

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Replace writes back into the Message field, so the tokens are gone after the first
            // trigger and later triggers keep the names from that first call.
            Message = Message.Replace(GO_NAME_STRIG, gameObject.name);
            Message = Message.Replace(ROOT_GO_NAME_STRIG, gameObject.transform.root.name);

            string logMessage = string.Empty;
            // An enum value outside the four cases leaves logMessage empty, so only the colour
            // tags are logged.
            switch (Type)
            {
                case DebugLogType.System:
                    logMessage = LogText.System(Message);
                    break;
                case DebugLogType.Gameplay:
                    logMessage = LogText.Gameplay(Message);
                    break;
                case DebugLogType.Audio:
                    logMessage = LogText.Audio(Message);
                    break;
                case DebugLogType.UI:
                    logMessage = LogText.UIEvent(Message);
                    break;
                default:
                    break;
            }

            // Passing this as the context lets a click on the console entry select this component.
            Debug.Log("<color=#" + Utilities.ColorUtility.colorToHex(Color) + ">" + logMessage + "</color>", this);
        }
    }
}
