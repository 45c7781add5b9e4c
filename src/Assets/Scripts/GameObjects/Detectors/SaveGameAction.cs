/*
 * Saves a checkpoint through SaveSystem when triggered, but only when IsSkipIntroSave is set;
 * otherwise triggering does nothing.
 */
using TalvaTix;
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class SaveGameAction : TriggerableAction
    {
        public bool IsSkipIntroSave;
        public override void TriggerAction(ActorController triggerer = null)
        {
            if (IsSkipIntroSave)
            {
                SaveSystem.SaveCheckpoint();
            }
        }
    }
}
