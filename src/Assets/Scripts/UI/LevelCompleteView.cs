// The level-complete screen: shown when the play session completes a level; it runs the score debrief (LevelCompleteScoreView) under it.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    /// <summary>
    /// Shown on LevelCompleted and hidden on session start, restart, main menu or move to next
    /// level; showing sets a static visible flag other code can read and opens the score view.
    /// </summary>
    public class LevelCompleteView : MenuView, IObserver<PlaySessionEventArgs>
    {
        /// <summary>
        /// When true, Show deactivates every active GraphicsRoot it finds.
        /// </summary>
        public static bool doTryUnloadGraphicsScenesBeforeGoingToScoreScreen = false;

        public static bool levelCompleteViewISVisible { get; private set; }

        public Text TitleText;
        public LevelCompleteScoreView ScoreView;

        public void HandleEvent(object sender, PlaySessionEventArgs args)
        {
            if (ApplicationQuitting)
                return;

            switch (args.Event)
            {
                case PlaySessionEventArgs.EventType.LevelCompleted:
                    MenuViewController.ChangeView(this, true);
                    break;
                case PlaySessionEventArgs.EventType.SessionStarted:
                case PlaySessionEventArgs.EventType.RestartSession:
                case PlaySessionEventArgs.EventType.EnterMainMenu:
                case PlaySessionEventArgs.EventType.MoveToNextLevel:
                    Hide();
                    break;
            }
        }

        public override void Show()
        {
            base.Show();
            // If base.Show leaves the view hidden, nothing below runs and the static flag stays
            // unchanged.
            if (!Visible)
                return;

            levelCompleteViewISVisible = true;
            if (TitleText != null)
                TitleText.text = "LEVEL " + MendelPlayThroughTracker.GetCurrentLevelHumanNumber() + " COMPLETE";

            // the level's graphics are no longer seen behind the score screen
            if (doTryUnloadGraphicsScenesBeforeGoingToScoreScreen)
            {
                GraphicsRoot[] roots = FindObjectsOfType<GraphicsRoot>();
                for (int i = 0; i < roots.Length; i++)
                {
                    // Deactivated, not destroyed, so the objects still exist afterwards.
                    roots[i].gameObject.SetActive(false);
                }
            }

            if (ScoreView != null)
                ScoreView.Show();
        }

        public override void Hide()
        {
            // Cleared first, whether or not this view was shown.
            levelCompleteViewISVisible = false;
            // The score view goes with this one, but only if it is showing.
            if (ScoreView != null && ScoreView.Visible)
                ScoreView.Hide();
            base.Hide();
        }
    }
}
