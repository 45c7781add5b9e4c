/*
 * Game view whose ShowGameView only calls the base implementation.
 */
using UnityEngine;
using static MendelTools;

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
