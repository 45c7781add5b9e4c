/*
 * Controls the first screen of the main menu scene. OnEnable leaves only the entry view active and
 * registers this instance as Current. Start turns hardcore mode off and starts a coroutine that
 * waits until the scene loader is idle and the game instance exists and is initialized. It then
 * shows the privacy settings when no language is saved or the policy is not accepted, and the
 * entry view otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalvaTix.UI;

namespace TalvaTix.UI
{
    public class MainMenu : ExtendedBehavior
    {
        public MainMenuView EntryView;

        public DebugLevelSelection LevelSelection;

        public SelectProfileMenuView SelectProfileMenu;
        public ProfileMenuView ProfileMenu;

        public ConfirmDialog ConfirmDialog;
        public GameView GameView;

        /// <summary>
        /// Holds the last enabled MainMenu; set in OnEnable and never cleared by this class.
        /// </summary>
        public static MainMenu Current { get; private set; }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (!EntryView.IsNull())
                EntryView.gameObject.SetActive(true);
            
            if (!LevelSelection.IsNull())
                LevelSelection.gameObject.SetActive(false);

            if (!SelectProfileMenu.IsNull())
                SelectProfileMenu.gameObject.SetActive(false);

            if (!ProfileMenu.IsNull())
                ProfileMenu.gameObject.SetActive(false);

            Current = this;
        }

        void Start()
        {
            StartCoroutine(WaitForGameInstance());

            MendelTools.PlaySession.SetHardcoreModeEnabled(false);
        }

        public IEnumerator WaitForGameInstance()
        {
            // Each wait polls once per frame, in this order, so the later checks never touch a
            // null SceneLoader or GameInstance.
            while (MendelTools.SceneLoader == null || MendelTools.SceneLoader.State != SceneLoader.SceneLoaderState.Idle)
            {
                yield return null;
            }
            while (GameInstance.Current == null)
            {
                yield return null;
            }
            while (!GameInstance.Current.Initialized)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.5f);

            var lang = MendelTools.SaveSystem.PlayerData.Language;
            var askPrivacyPolicy = !MendelTools.SaveSystem.PlayerData.AcceptedPrivacyPolicy;
            // Either a missing language or an unaccepted policy sends the player to the privacy
            // screen first.
            if (string.IsNullOrEmpty(lang) || askPrivacyPolicy)
            {
                ShowPrivacySettings();
            }
            else
            {
                ShowEntryView();
            }
        }

        void ShowPrivacySettings()
        {
            // Clearing the history first means back navigation cannot return to an earlier view.
            MendelTools.MenuViewController.ClearTransitionHistroyAndCurrentView();

            // Set the language in options to same as system
            MendelTools.UIManager.SettingsMenu.LanguageSettingsMenu.SetSystemLanguage();
            MendelTools.UIManager.PrivacyPolicy.ShowMenuView();
        }

        public void ShowEntryView()
        {
            MendelTools.MenuViewController.ClearTransitionHistroyAndCurrentView();
            if (EntryView != null)
            {
                EntryView.ShowMenuView();
            }
            else
            {
                Debug.LogError(LogText.SystemError("Missing entry View!"));
            }
        }

    }
}
