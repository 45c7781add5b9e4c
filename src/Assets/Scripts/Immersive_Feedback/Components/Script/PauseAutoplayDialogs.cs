/*
 * When triggered, sets whether the shared dialog player auto-plays its queue, turning auto-play
 * off when SetPaused is true; nothing happens if no dialog player exists.
 */
using UnityEngine;

namespace TalvaTix
{
    public class PauseAutoplayDialogs : TriggerableAction
    {
        [HelpBoxAttribute("Stops dialog player from automatically playing dialogues in it's queue", HelpBoxMessageType.None)]
        public bool SetPaused;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if (MendelTools.DialogPlayer != null)
            {
                MendelTools.DialogPlayer.AutoPlayDialogs = !SetPaused;
            }
        }
    }
}
