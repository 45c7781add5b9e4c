/*
 * Game view that plays a CinematicPlayer whenever it is shown, and can show itself as soon as it
 * becomes enabled.
 */
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class CinematicGameView: GameView
    {
        public CinematicPlayer CinematicPlayer;
        public bool SetViewOnEnable = true;

        protected override void OnEnable()
        {
            // While the pause menu is paused, the whole enable step is skipped, including the base
            // OnEnable and the automatic show.
            if (UIManager != null && UIManager.PauseMenu.Paused)
                return;
            
            base.OnEnable();

            if (SetViewOnEnable)
            {
                Debug.Log("Setting cinematic view : " + name, this);
                ShowGameView();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            Type = GameViewTypes.Cinematic;
        }

        public override void ShowGameView()
        {
            base.ShowGameView();
            // The player is optional. When it is set, every call to ShowGameView resets it and
            // starts it again, so showing the view twice replays it.
            if (CinematicPlayer != null)
            {
                CinematicPlayer.ResetPlayable();
                CinematicPlayer.Play();
            }
        }
    }
}
