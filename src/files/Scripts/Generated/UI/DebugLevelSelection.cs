// The main menu's debug level list: every level of the main campaign, loaded straight away when picked.
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class DebugLevelSelection : AnimatedMenuView
    {
        public Text LevelsText;

        /// <summary>
        /// The list is read from the global settings each time it is used, so OnEnable and
        /// LoadLevel always index the same current list.
        /// </summary>
        List<LevelInfo> Levels { get { return MendelTools.GlobalGameSettings.LevelFlow.MainCampaign; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (LevelsText == null)
                return;

            StringBuilder text = new StringBuilder();
            for (int i = 0; i < Levels.Count; i++)
            {
                // Lines are numbered from 1 for display, but LoadLevel takes a 0-based index: the
                // line "1. X" loads with index 0.
                text.AppendLine((i + 1) + ". " + Levels[i].name);
            }
            LevelsText.text = text.ToString();
        }

        public void LoadLevel(int index)
        {
            // Out-of-range indices are ignored, and so is any request while the scene loader is
            // not Idle, so a second press during a load does nothing.
            if (index < 0 || index >= Levels.Count || MendelTools.SceneLoader.State != SceneLoader.SceneLoaderState.Idle)
                return;

            MendelTools.MenuViewController.ClearTransitionHistroyAndCurrentView();
            Hide();
            MendelTools.SceneLoader.LoadLevel(Levels[index]);
        }
    }
}
