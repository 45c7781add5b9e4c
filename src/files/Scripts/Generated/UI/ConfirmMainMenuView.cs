/*
 * Asks for confirmation before leaving a level. MainMenuPressed hides the view, and once the hide
 * completes it ends the session, dialogue and audio, then loads the MainMenu level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalvaTix.UI;

namespace TalvaTix.UI
{
    public class ConfirmMainMenuView : AnimatedMenuView
    {
        public LevelInfo MainMenu;

        System.Action OnHidden;

        public void MainMenuPressed()
        {
            Hide();
            // Setting this after Hide still works because BecameHidden is called only when the
            // hide finishes, not inside Hide.
            OnHidden = LoadMainMenu;
        }

        void LoadMainMenu()
        {
            MendelTools.PlaySession.SetUnstarted();

			MendelTools.DialogPlayer.Queue.Clear();
			MendelTools.DialogPlayer.EndCurrentDialogue(false);
            if(MendelTools.AudioManager != null)
            {
                MendelTools.AudioManager.StopAllMasterBusEvents();
                MendelTools.AudioManager.UnpauseAudio();
            }

            MendelTools.UIManager.PauseMenu.OnReturnToMainMenu();
            MendelTools.SceneLoader.LoadLevel(MainMenu);
        }

        public override void Show()
        {
            base.Show();
            // Cleared on show, so closing the view by another path does not load the main menu.
            OnHidden = null;
        }
        public override void BecameHidden()
        {
            Debug.Log(LogText.Gameplay("Confirm main menu hidden"), this);
            base.BecameHidden();
            if (OnHidden != null)
                OnHidden.Invoke();
        }
    }
}
