/*
 * Pauses or resumes the nightfall system when triggered; pauses by default.
 */
using static MendelTools;
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetNightfallPausedAction : TriggerableAction
    {
       
        public bool SetPaused = true;
        public override void TriggerAction(ActorController triggerer = null)
        {
            NightFallSystem.SetPaused(SetPaused);
        }
    }
}
