/*
 * Changes the state of every game view marked with a tag, and of one directly referenced view,
 * when triggered.
 */
using static MendelTools;
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetGameViewStateAction : TriggerableAction
    {
        public GameView TargetView;
        public MarkedObjectTag TargetTag;

        public GameViewState TargetState;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Tagged views are changed first; null entries from the lookup are logged and skipped.
            if (TargetTag != null)
            {
                GameView[] targetGV = MendelTools.BehaviorRegister.GetAllComponentsMarkedWith<GameView>(TargetTag);
                for (int i = 0; i < targetGV.Length; i++)
                {
                    GameView gv = targetGV[i];
                    if (gv == null)
                    {
                        Debug.LogError(LogText.SystemError(this.GetType().Name + " : null-entry in found marked objects"));
                        continue;
                    }
                    gv.ChangeState(TargetState);
                }
            }

            // The direct view is changed as well, so a view reached both ways gets the same state
            // twice.
            if (TargetView != null)
            {
                TargetView.ChangeState(TargetState);
            }
        }
    }
}
