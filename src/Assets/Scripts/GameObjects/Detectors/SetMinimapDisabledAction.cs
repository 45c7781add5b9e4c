/*
 * Disables or re-enables the surveillance menu's minimap when triggered, passing the flag as it
 * stands.
 */
using static MendelTools;
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetMinimapDisabledAction : TriggerableAction
    {
        public bool Disabled;

        public override void TriggerAction(ActorController triggerer = null)
        {
            UIManager.SurveilanceMenu.SetMinimapDisabled(Disabled);
        }
    }
}
