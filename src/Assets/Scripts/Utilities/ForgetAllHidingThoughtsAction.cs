// Level-logic action that makes every NPC drop its current wish to hide (ends all WantsToHideThoughts) and remembers when it last did so.
using UnityEngine;

namespace TalvaTix
{
    public class ForgetAllHidingThoughtsAction : TriggerableAction
    {
        private static float _timeStampLastNuked = -100f;

        public static float TimeSinceLastManuallyNukedHidingThoughts
        {
            get { return Time.time - _timeStampLastNuked; }
        }

        public override void TriggerAction(ActorController triggerer = null)
        {
            base.TriggerAction(triggerer);
            _timeStampLastNuked = Time.time;
            WantsToHideThought[] thoughts = FindObjectsOfType<WantsToHideThought>();
            for (int i = 0; i < thoughts.Length; i++)
            {
                thoughts[i].End(GetType().Name);
            }
        }
    }
}
