/*
 * Starts an opening dialogue for the first living character in a priority list. A group version
 * plays when more than one actor is alive, an alone version otherwise. TriggerAction picks the
 * character; the two helpers map it to one of eight Articy references in BeginDialogues and hand
 * that to DialogPlayer. Only the four characters with fields in BeginingDialogues can produce a
 * dialogue.
 */
using Articy.Unity;
using static MendelTools;
using TalvaTix;
using System;
using UnityEngine;

namespace TalvaTix
{
    public class PlayDialogueFromGroupAction : TriggerableAction
    {
        /// <summary>
        /// Order matters: the earliest entry that is still alive is chosen.
        /// </summary>
        public Characters[] Prioritize;

        public BeginingDialogues BeginDialogues;

        [Tooltip("Behavior if another dialogue is playing.")]
        public DialogPlayMode Mode;

        /// <summary>
        /// Holds one Many and one Alone dialogue for each character; Many is used while more than
        /// one actor is alive.
        /// </summary>
        [Serializable]
        public class BeginingDialogues
        {
            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef StudWickMany;
            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef StudWickAlone;

            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef SaitoMany;
            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef SaitoAlone;

            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef ThornCroftMany;
            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef ThornCroftAlone;

            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef YutaniMany;
            [ArticyTypeConstraint(typeof(Articy.Pelvebex.Dialogue))]
            public ArticyRef YutaniAlone;
        }

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Stops early when DialogPlayer reports an Articy failure, so nothing is looked up or
            // played.
            if(DialogPlayer.CheckArticyFailure())
            {
                return;
            }

            // A null or empty list plays nothing.
            if (Prioritize != null && Prioritize.Length > 0)
            {
                // Example: Prioritize is [Saito, Yutani], Saito is dead and three actors are
                // alive, so Saito is skipped and YutaniMany plays. If every listed character is
                // dead, the loop ends without playing.
                for (int i = 0; i < Prioritize.Length; i++)
                {
                    bool isDead = DialogPlayer.IsCharacterDead(Prioritize[i]);
                    if(isDead == false)
                    {
                        if (DialogPlayer.ActorsAliveCount() > 1)
                        {
                            PlayBeginningManyDialogFor(Prioritize[i]);
                        }
                        else
                        {
                            PlayBeginningAloneDialogFor(Prioritize[i]);
                        }
                        // Returns after the first living character even if the helper finds no
                        // dialogue for it, so later entries are never tried.
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Looks up the group dialogue for the character; a character outside the four cases leaves
        /// objectToPlay null and nothing plays.
        /// </summary>
        private void PlayBeginningManyDialogFor(Characters character)
        {
            Articy.Pelvebex.Dialogue objectToPlay = null;
            switch (character)
            {
                case Characters.Yutani:
                    objectToPlay = BeginDialogues.YutaniMany.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                case Characters.Thorncroft:
                    objectToPlay = BeginDialogues.ThornCroftMany.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                case Characters.Studwick:
                    objectToPlay = BeginDialogues.StudWickMany.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                case Characters.Saito:
                    objectToPlay = BeginDialogues.SaitoMany.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                default:
                    break;
            }

            if(objectToPlay != null)
            {
                // Only the dialogue and mode are passed, so no speaker or dialogue type is set
                // here.
                DialogPlayer.PlayDialog(new DialoguePlayData(objectToPlay, Mode));
            }
        }

        /// <summary>
        /// Same mapping as the group variant but reads the Alone references; used when at most one
        /// actor is alive.
        /// </summary>
        private void PlayBeginningAloneDialogFor(Characters character)
        {
            Articy.Pelvebex.Dialogue objectToPlay = null;
            switch (character)
            {
                case Characters.Yutani:
                    objectToPlay = BeginDialogues.YutaniAlone.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                case Characters.Thorncroft:
                    objectToPlay = BeginDialogues.ThornCroftAlone.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                case Characters.Studwick:
                    objectToPlay = BeginDialogues.StudWickAlone.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                case Characters.Saito:
                    objectToPlay = BeginDialogues.SaitoAlone.GetObject<Articy.Pelvebex.Dialogue>();
                    break;

                default:
                    break;
            }

            if (objectToPlay != null)
            {
                var dialog = objectToPlay as Articy.Pelvebex.Dialogue;
                DialogPlayer.PlayDialog(new DialoguePlayData(dialog, Mode));
            }
        }
    }
}
