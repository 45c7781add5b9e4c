/*
 * Disables or enables a menu view found by direct reference or by tag when triggered.
 */
using static MendelTools;
using TalvaTix;
using TalvaTix.UI;
using UnityEngine;

namespace TalvaTix 
{
    public class SetMenuViewDisabledAction : TriggerableAction
    {
        public MarkedObjectTag MarkedWith;
        public MenuView TargetMenu;

        public bool Disabled;
        public override void TriggerAction(ActorController triggerer = null)
        {
            // The tagged lookup is stored in TargetMenu, so later triggers keep using that menu.
            if (TargetMenu == null && MarkedWith != null)
            {
                TargetMenu = MendelTools.BehaviorRegister.GetFirstComponentMarkedWith<MenuView>(MarkedWith);
            }

            // If neither way finds a menu, nothing happens.
            if (TargetMenu != null)
            {
                TargetMenu.SetDisabled(Disabled);
            }
        }
    }
}
