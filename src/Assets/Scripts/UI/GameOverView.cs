// The game-over screen: shown when the play session ends in game over, says why, and offers the checkpoint or the level start.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    /// <summary>
    /// Driven by play session events: GameOver fills in the texts and shows this view, while
    /// session start, restart and main menu hide it; the buttons hide it and hand over to the
    /// SaveSystem.
    /// </summary>
    public class GameOverView : MenuView, IObserver<PlaySessionEventArgs>
    {
        public Text TitleText;
        public Text ReasonText;
        public Button CheckpointButton;
        public Button RestartButton;

        /// <summary>
        /// Listeners are added on every call, so if Initialize ran twice each press would fire
        /// twice.
        /// </summary>
        public override void Initialize()
        {
            if (CheckpointButton != null)
                CheckpointButton.onClick.AddListener(LoadCheckpointPressed);
            if (RestartButton != null)
                RestartButton.onClick.AddListener(RestartLevelPressed);
            Initialized = true;
        }

        public void HandleEvent(object sender, PlaySessionEventArgs args)
        {
            if (ApplicationQuitting)
                return;

            switch (args.Event)
            {
                case PlaySessionEventArgs.EventType.GameOver:
                    if (TitleText != null)
                        TitleText.text = "GAME OVER";
                    if (ReasonText != null)
                        ReasonText.text = ReasonFor(MendelTools.PlaySession.GameOverType);
                    MenuViewController.ChangeView(this, true);
                    break;
                case PlaySessionEventArgs.EventType.SessionStarted:
                case PlaySessionEventArgs.EventType.RestartSession:
                case PlaySessionEventArgs.EventType.EnterMainMenu:
                    Hide();
                    break;
            }
        }

        static string ReasonFor(GameOverType type)
        {
            switch (type)
            {
                case GameOverType.AmandaDied:
                    return "Amanda is dead.";
                case GameOverType.CrewIsDead:
                    return "The whole crew is dead.";
                case GameOverType.Blackout:
                    return "The station went dark.";
                // Any other game over type leaves the reason blank.
                default:
                    return string.Empty;
            }
        }

        public void LoadCheckpointPressed()
        {
            Hide();
            MendelTools.SaveSystem.LoadCheckpoint(true);
        }

        public void RestartLevelPressed()
        {
            Hide();
            MendelTools.SaveSystem.LoadLevelStart();
        }
    }
}
