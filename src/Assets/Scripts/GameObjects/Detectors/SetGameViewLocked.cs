/*
 * Passes a locked flag to the game view controller when triggered.
 */
using static MendelTools;
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetGameViewLocked : TriggerableAction
    {
        public bool SetLocked;

        public override void TriggerAction(ActorController triggerer = null)
        {
            GameViewController.SetViewLocked(SetLocked);
        }
    }
}
