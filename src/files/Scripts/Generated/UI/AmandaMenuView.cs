/*
 * Shows this menu only while the game view controller reports the Amanda view and hides it for
 * every other view type. On initialize it hides the pointer when mobile controls are on, and
 * OnReset shows the menus nested under it again.
 */
using UnityEngine;

namespace TalvaTix.UI
{
    public class AmandaMenuView : MenuView, IObserver<GameViewControllerEventArgs>
    {
        public GameObject Pointer;

        public override void Initialize()
        {
            // Initialize does not call the base version; it only sets up the pointer and marks
            // itself initialized.
            if(Pointer != null)
                Pointer.SetActive(!MendelTools.GlobalGameSettings.MobileControls);
            else
            {
                Debug.LogError(LogText.SystemError(GetType().Name + ": Missing reference to pointer!"));
            }
            Initialized = true;
        }

        public void HandleEvent(object sender, GameViewControllerEventArgs args)
        {
            if (ApplicationQuitting)
                return;

            switch (args.GameViewType)
            {
                case GameViewTypes.AmandaView:
                    Show();
                    break;
                default:
                    Hide();
                    break;
            }
        }

        public void OnReset()
        {
            // The true argument includes inactive children, so hidden sub-menus are found and
            // shown too; this view itself is skipped.
            var views = GetComponentsInChildren<MenuView>(true);
            for (int i = 0; i < views.Length; i++)
            {
                if (views[i] != this)
                {
                    views[i].Show();
                }
            }
        }
    }
}
