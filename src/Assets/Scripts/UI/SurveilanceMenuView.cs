// The surveillance (monitor view) HUD: shown while the monitor game view is current; holds the monitor buttons and the minimap.
using UnityEngine;

namespace TalvaTix.UI
{
    /// <summary>
    /// Observes game view changes: it shows itself while the monitor view is current and hides on
    /// every other view type.
    /// </summary>
    public class SurveilanceMenuView : MenuView, IObserver<GameViewControllerEventArgs>
    {
        public MonitorMenuView MonitorMenu;
        public GameObject Minimap;

        /// <summary>
        /// Holds the last value passed to SetMinimapDisabled, even when no Minimap object is
        /// assigned.
        /// </summary>
        public bool MinimapDisabled { get; private set; }

        public override void Initialize()
        {
            InitializeIfNotInitialized(MonitorMenu);
            Initialized = true;
        }

        public void HandleEvent(object sender, GameViewControllerEventArgs args)
        {
            if (ApplicationQuitting)
                return;

            if (args.GameViewType == GameViewTypes.MonitorView)
                Show();
            else
                Hide();
        }

        public void SetMinimapDisabled(bool value)
        {
            MinimapDisabled = value;
            if (Minimap != null)
                Minimap.SetActive(!value);
        }

        /// <summary>
        /// Turns the minimap back on and calls Show on every MenuView below this object, inactive
        /// ones included. It skips itself because GetComponentsInChildren also returns components
        /// on its own GameObject, so its own visibility stays with HandleEvent.
        /// </summary>
        public void OnReset()
        {
            SetMinimapDisabled(false);
            MenuView[] views = GetComponentsInChildren<MenuView>(true);
            for (int i = 0; i < views.Length; i++)
            {
                if (views[i] != this)
                    views[i].Show();
            }
        }
    }
}
