/*
 * Switches the game view controller to a referenced or tagged view when triggered.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetGameViewAction : TriggerableAction, IValidatable
    {
        public GameView TargetView;
        public MarkedObjectTag TaggedWith;


        public override void TriggerAction(ActorController triggerer = null)
        {
            // The tagged lookup result is stored in TargetView, so later triggers reuse it without
            // a new lookup.
            if (TargetView == null && TaggedWith != null)
            {
                TargetView = MendelTools.BehaviorRegister.GetFirstComponentMarkedWith<GameView>(TaggedWith);
            }

            // Called even when TargetView is still null.
            MendelTools.GameViewController.SetView(TargetView, false);
        }

        public void AssertVariableDataIsValid()
        {
        }
    }
}
