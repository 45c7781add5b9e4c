using TalvaTix.SaveData;
using TalvaTix.Utilities;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class PauseMenuView : AnimatedMenuView
    {
        public GameView GameView;
        public Button RestartLevelButton;

        private System.Action OnHidden;

        public GameView PreviousView { get; private set; }
        public bool Paused { get; private set; }

        /// <summary>
        /// A timer used to add a tiny delay (~0.1s) before audio paused
        ///     This is because when exiting game to main menu it resumes time.scale = 1 and commands stopped exiting adds another command.
        ///     With this tiny delay we basically exit the game when time.scale is still zero so we can later set it back safely to 1.
        /// </summary>
        private TickTimer pauseAudioDelay = new TickTimer();

        // some time just to play nice with reseting layca when unpaused
        public static float realTimeLastUnPaused = -100;

        private void Update()
        {
            if (pauseAudioDelay.Running)
            {
                if (Paused)
                {
                    if (pauseAudioDelay.Tick(Time.unscaledDeltaTime))
                    {
                        MendelTools.AudioManager.PauseAudio();
                        pauseAudioDelay.Reset();
                        Debug.Log(LogText.Audio("Audio paused"), this);
                    }
                    else
                    {
                        Debug.Log(LogText.Audio("pause audio-delay running : " + pauseAudioDelay.Remaining), this);
                    }
                }
                else
                {
                    pauseAudioDelay.Reset();
                }
            }
        }

        public override void Show()
        {
            base.Show();

            // disable restart level button if hardcore mode is enabled
            if (!MendelTools.PlaySession.HardcoreMode)
            {
                RestartLevelButton.gameObject.SetActive(true);
            }
            else
            {
                RestartLevelButton.gameObject.SetActive(false);
            }

            OnHidden = null;
        }

        public void ResumeGamePressed()
        {
            OnHidden = ResumeGame;
            Hide();
        }


        public void RestartLevelPressed()
        {
            StopAllAudioEvents();
            OnHidden = RestartLevel;
            Hide();
        }

        public void LoadCheckpointPressed()
        {
            StopAllAudioEvents();
            OnHidden = LoadCheckpoint;
            Hide();
        }

        #region actions that get called after the pause menu is hidden

        private void ResumeGame()
        {
            Unpause();

            if (PreviousView != null)
            {
                MendelTools.GameViewController.SetView(PreviousView, true);
            }


        }

        private void LoadCheckpoint()
        {
            MendelTools.SaveSystem.LoadCheckpoint(true);
            Unpause();
        }

        private void RestartLevel()
        {
            MendelTools.SaveSystem.LoadLevelStart();
            Unpause();
        }

        #endregion

        private void StopAllAudioEvents()
        {
            if (MendelTools.AudioManager != null)
                MendelTools.AudioManager.StopAllMasterBusEvents();
        }

        private void Unpause()
        {
            if (Paused)
            {
                realTimeLastUnPaused = Time.realtimeSinceStartup;
                Time.timeScale = 1;
                Paused = false;

                if (MendelTools.AudioManager != null)
                {
                    MendelTools.AudioManager.UnpauseAudio();
                }
                MendelTools.PlaySession.NotifyGameUnpaused();
            }
        }

        /// <summary>
        /// called by pause input that invokes pause menu view to show or hide.
        /// </summary>
        public void PauseGame()
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;

            MendelTools.MenuViewController.ChangeView(this, true);
            PreviousView = MendelTools.GameViewController.CurrentView;
            MendelTools.GameViewController.SetView(null, true);
            Time.timeScale = 0;
            Paused = true;

            // add out pause audio delay
            if (MendelTools.AudioManager != null)
            {
                float audioDelay = MendelTools.AudioManager.PauseAudioDelay;
                if (audioDelay <= 0)
                {
                    audioDelay = 0.1f;
                }
                pauseAudioDelay.Start(audioDelay);
            }

            MendelTools.PlaySession.NotifyGamePaused();
        }

        public void OnReturnToMainMenu()
        {
            Paused = false;

            // audio manager is going to get reset though, so no need to un pause it
        }

        public override void BecameHidden()
        {
            if (OnHidden != null)
                OnHidden();
        }

        public void ApplicationRegainFoucs()
        {
            if (Paused)
            {
                if (MendelTools.AudioManager != null)
                {
                    MendelTools.AudioManager.PauseAudio();
                }
                else
                {
                    Debug.LogError(LogText.AudioError("Unable to pause audio because audio manager is missing"));
                }
            }
        }
    }
}
