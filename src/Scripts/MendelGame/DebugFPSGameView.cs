using UnityEngine;
using MendelTools;

namespace TalvaTix
{
    public class DebugFPSGameView: GameView
    {

        public override void ShowGameView()
        {
            base.ShowGameView();
        }
    }
}
