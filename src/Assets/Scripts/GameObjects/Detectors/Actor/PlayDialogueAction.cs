/*
 * Plays one Articy dialogue when triggered. The configured play mode, dialogue type and the
 * triggering actor's character as speaker go to DialogPlayer. A missing reference is logged at
 * trigger time and reported by the validator beforehand. CheckDialog inspects the dialogue's first
 * outgoing connections.
 */
using Articy.Pelvebex;
using Articy.Unity;
using Articy.Unity.Interfaces;
using static MendelTools;
using TalvaTix;
using UnityEngine;
using UnityEngine.Serialization;

namespace TalvaTix
{
    public class PlayDialogueAction : TriggerableAction, IValidatable
    {
        [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
        [FormerlySerializedAs("dialogtoshow")]
        public ArticyRef TargetDialogue;

        [Tooltip("Behavior if another dialogue is playing.")]
        public DialogPlayMode Mode;

        [Tooltip("For special kind of dialogue")]
        public DialogType Type;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(TargetDialogue.HasReference)
            {
                var dialog = TargetDialogue.GetObject<Articy.Pelvebex.Dialogue>();
                Characters speaker = Characters.Unspecified;
                // Without a triggering actor the speaker stays Characters.Unspecified.
                if(triggerer != null)
                {
                    speaker = triggerer.Character;
                }

                var data = new DialoguePlayData(dialog, Mode, Type, speaker);

                DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("PlayDialogueAction missing reference to a dialogue"), this); 
            }
        }

        /// <summary>
        /// Lets the validator report a missing dialogue before play, instead of only the runtime
        /// error.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if (!TargetDialogue.HasReference)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("PlayDialogueAction missing reference to a dialogue", this);
            }
        }

        public void CheckDialog()
        {
            // Needs TargetDialogue set and the dialogue to have at least one input pin, because
            // the first pin is indexed directly.
            var dialog = TargetDialogue.GetObject<Articy.Pelvebex.Dialogue>();

            var pins = dialog.GetInputPins();
            var connections = pins[0].GetOutgoingConnections();

            for (int i = 0; i < connections.Count; i++)
            {
                // Targets that are not dialogue fragments come out null from the cast and are
                // skipped.
                var frag = connections[i].Target as DialogueFragment;
                if (frag != null)
                {

                }
            }
        }
    }
}
