/*
 * Gate screen for the privacy policy. A toggle drives the accept button's look and interactivity.
 * Accepting stores the flag in player data and saves it, then hides the view; once the hide
 * finishes, it clears the language menu's initial-check flag and shows the main menu entry view.
 * The two other handlers open the configured links.
 */
using TalvaTix.UI;
using UnityEngine;

namespace TalvaTix
{
    public class PrivacyPolicyMenuView : AnimatedMenuView
    {
        public CanvasGroup AcceptButtonCG;

        /// <summary>
        /// The disabled state is drawn at half alpha, so the button stays visible but looks
        /// inactive.
        /// </summary>
        public void AcceptStateChanged(bool value)
        {
            if (AcceptButtonCG == null)
                return;

            if (value)
            {
                AcceptButtonCG.interactable = true;
                AcceptButtonCG.alpha = 1.0f;
            }
            else
            {
                AcceptButtonCG.interactable = false;
                AcceptButtonCG.alpha = 0.5f;
            }
        }

        public System.Action OnHidden;

        public void AcceptButtonPressed()
        {
            Debug.Log(LogText.System("Accepted privacy policy"));

            if (MendelTools.SaveSystem != null && MendelTools.SaveSystem.PlayerData != null)
            {
                // save the bool
                MendelTools.SaveSystem.PlayerData.AcceptedPrivacyPolicy = true;
                MendelTools.SaveSystem.SavePlayerData();
            }
            else
            {
                Debug.LogError(LogText.SystemError("Missing save system or saved playerdata"));
            }

            Hide();
            // The follow-up is stored here and runs later from BecameHidden.
            OnHidden = ShowEntryView;
        }


        private void ShowEntryView()
        {
            // Clears the language menu's initial-check flag before returning to the main menu.
            MendelTools.UIManager.SettingsMenu.LanguageSettingsMenu.IsInitialCheck = false;

            MainMenu menu = FindObjectOfType<MainMenu>();
            if (menu != null)
            {
                menu.ShowEntryView();
            }
            else
            {
                Debug.LogError(LogText.SystemError("Could not find MainMenu script!"), this);
            }
        }

        public override void BecameHidden()
        {
            if (OnHidden != null)
            {
                OnHidden();
                // Cleared after running so a later hide of this view does not repeat the
                // transition.
                OnHidden = null; // clean up
            }

            base.BecameHidden();
        }

        public void OnPrivacyPolicyButtonPressed()
        {
            // An empty or unset URL makes the button do nothing.
            if (!string.IsNullOrEmpty(MendelTools.GlobalGameSettings.PrivacyPolicyURL))
            {
                Application.OpenURL(MendelTools.GlobalGameSettings.PrivacyPolicyURL);
            }
        }

        public void OnPrivacyEULAButtonPressed()
        {
            if (!string.IsNullOrEmpty(MendelTools.GlobalGameSettings.EULAURL))
            {
                Application.OpenURL(MendelTools.GlobalGameSettings.EULAURL);
            }
        }
    }
}
