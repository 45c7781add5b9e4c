/*
 * Profile screen that shows the saved level name with a Continue button, or the first campaign
 * level when there is no save. Each button hides the view first and stores a follow-up in
 * onHidden, which BecameHidden runs once and then clears. New game asks for confirmation only when
 * a save exists, then plays the opening cinematic. Menu navigation is locked across these flows
 * and unlocked by ContinueGame or StartNewGame. The level text is rebuilt on Show and on every
 * language change.
 */
using TalvaTix.SaveData;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class ProfileMenuView : AnimatedMenuView
    {
        public Text LevelNameLabel;
        public Button ContinueButton;
        public CinematicPlayer NewGameCinematic;

        public ConfirmDialog ConfirmDialog;

        private Action onHidden;

        private void Start()
        {
            // Added here and removed in OnDestroy, so a destroyed view no longer receives language
            // changes.
            Articy.Unity.ArticyDatabase.Localization.OnLanguageChanged.AddListener(OnLanguageChanged);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Articy.Unity.ArticyDatabase.Localization.OnLanguageChanged.RemoveListener(OnLanguageChanged);
        }

        public void NewGamePressed()
        {
            Hide();

            // wait for this view to hide before deciding what to do next
            onHidden = ConfirmNewGame;
        }

        public void ContinuePressed()
        {
            // Navigation stays locked until ContinueGame unlocks it after the checkpoint load
            // call.
            MendelTools.MenuViewController.Lock();

            Hide();

            // wait for this view to hide before deciding what to do next
            onHidden = ContinueGame;
        }

        private void ContinueGame()
        {
            // load last game state
            MendelTools.SaveSystem.LoadCheckpoint(false);
            MendelTools.MenuViewController.Unlock();
        }

        private void ConfirmNewGame()
        {
            // Without a previous save, the cinematic plays immediately with no dialog.
            if (MendelTools.SaveSystem.CurrentProfile.PreviousSavedState != null)
            {
                string confirmText = Articy.Unity.ArticyDatabase.Localization.Localize("MenuLabel.ConfirmNewGame");
                string yes = Articy.Unity.ArticyDatabase.Localization.Localize("MenuLabel.Yes");
                string no = Articy.Unity.ArticyDatabase.Localization.Localize("MenuLabel.No");

                // A dialog assigned to this view is preferred over the UI manager's shared one.
                // Yes plays the cinematic and No shows this view again.
                if (ConfirmDialog != null)
                {
                    ConfirmDialog
                        .ShowDialog(
                            confirmText.ToUpper(),
                            PlayOpeningCinematic,
                            Show,
                            yes,
                            no);
                }
                else
                {
                    MendelTools.UIManager.ConfirmDialog.ShowDialog(
                    confirmText.ToUpper(),
                    PlayOpeningCinematic,
                    Show,
                    yes,
                    no);
                }
            }
            else
            {
                PlayOpeningCinematic();
            }
        }

        public void PlayOpeningCinematic()
        {
            // This lock stays until StartNewGame unlocks it.
            MendelTools.MenuViewController.Lock();

            DrarenixMendelUtils.DebugRunCorout(StartOpeningCinematicSoon());

            Hide();
        }

        private IEnumerator StartOpeningCinematicSoon()
        {
            // wait for menu to hide
            yield return new WaitForSeconds(0.4f);

            // Skips Play if the cinematic is already playing, so a repeated call does not restart
            // it. The 0.4 s wait uses scaled time.
            if (NewGameCinematic.CurrentState != UnityEngine.Playables.PlayState.Playing)
            {
                NewGameCinematic.TargetPlayable.Play();
            }

            yield return null;
        }

        public void StartNewGame()
        {
            // start
            MendelTools.SaveSystem.StartNewGame(MendelTools.SaveSystem.CurrentProfile);
            MendelTools.MenuViewController.Unlock();
        }

        public override void Show()
        {
            base.Show();
            // Drops any pending follow-up, so reopening the view does not run an older action on
            // the next hide.
            onHidden = null;

            UpdateMenuView();
        }

        private void UpdateMenuView()
        {
            if (MendelTools.SaveSystem.CurrentProfile != null)
            {
                // The "-" placeholder stays when there is no save and the level flow is invalid.
                string nameInfo = "-";
                MendelGameState state = MendelTools.SaveSystem.CurrentProfile.PreviousSavedState;

                if (state != null)
                {
                    // have save data, so use the level name
                    string key = "Level." + state.LevelName;
                    // The localisation key is the level name prefixed with "Level.".
                    nameInfo = Articy.Unity.ArticyDatabase.Localization.Localize(key);

                    if (ContinueButton != null)
                    {
                        ContinueButton.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (ContinueButton != null)
                    {
                        ContinueButton.gameObject.SetActive(false);
                    }

                    // starting new game so just show the first level
                    if (MendelTools.GlobalGameSettings.IsLevelFlowValid())
                    {
                        // Index 0 of the main campaign is used as the first level, and only after
                        // the flow has passed validation.
                        LevelInfo info = MendelTools.GlobalGameSettings.LevelFlow.MainCampaign[0];

                        string key = "Level." + info.name;
                        nameInfo = Articy.Unity.ArticyDatabase.Localization.Localize(key);
                    }
                }

                ChangeLevelText(nameInfo);
            }
        }

        public override void BecameHidden()
        {
            // The base handler runs before the stored follow-up.
            base.BecameHidden();

            if (onHidden != null)
            {
                onHidden();
                onHidden = null;
            }
        }

        public void ChangeLevelText(string text)
        {
            if (LevelNameLabel != null)
            {
                LevelNameLabel.text = text;
            }
        }

        private void OnLanguageChanged(string aOldLanguage, string aNewLanguage)
        {
            // Both language arguments are ignored; the view simply re-localises its text.
            UpdateMenuView();
        }
    }
}
