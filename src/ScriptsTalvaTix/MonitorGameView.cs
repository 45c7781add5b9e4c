/*
 * Marks the view as a monitor view, selects its assigned camera if one is set, then runs the base
 * display.
 */
using UnityEngine;
using UnityEngine.Rendering;
using static MendelTools;
using System;

namespace TalvaTix
{
    public class MonitorGameView : GameView
    {
        public MonitorCamera TargetMonitor;

        public override void ShowGameView()
        {
            Type = GameViewTypes.MonitorView;

            // With no monitor assigned, camera selection is skipped but the view still shows.
            if(TargetMonitor != null)
                MendelTools.MonitorSystem.SelectCamera(TargetMonitor);

            base.ShowGameView();
        }
    }
}
