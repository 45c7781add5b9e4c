// One slot of the debug load-level menu: a saved level state (or an empty level) and the button that loads it.
using TalvaTix.SaveData;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class DebugLoadLevelSlot : ExtendedBehavior
    {
        public Text LevelNameText;
        public Button LoadButton;

        /// <summary>
        /// Set only by SetGameState, and SetLevel clears it, so only slots that show a saved state
        /// can load anything.
        /// </summary>
        MendelGameState _state;

        void Awake()
        {
            // The listener is added once in Awake, so the button keeps calling OnLoadPressed
            // however many times the slot is refilled.
            if (LoadButton != null)
                LoadButton.onClick.AddListener(OnLoadPressed);
        }

        public void SetGameState(MendelGameState state)
        {
            _state = state;
            gameObject.SetActive(state != null);
            if (state == null)
                return;
            if (LevelNameText != null)
                LevelNameText.text = state.LevelName;
            if (LoadButton != null)
                LoadButton.interactable = true;
        }

        public void SetLevel(LevelInfo level)
        {
            // A plain level has no saved state. Its name is shown but the button is disabled, and
            // OnLoadPressed would return early in any case.
            _state = null;
            gameObject.SetActive(level != null);
            if (level == null)
                return;
            if (LevelNameText != null)
                LevelNameText.text = level.name;
            if (LoadButton != null)
                LoadButton.interactable = false;
        }

        public void OnLoadPressed()
        {
            if (_state == null)
                return;
            // The menu is looked up through the parents when the button is pressed; with no
            // LoadLevelMenuView above the slot, the press does nothing.
            LoadLevelMenuView menu = GetComponentInParent<LoadLevelMenuView>();
            if (menu != null)
                menu.OnLoadGameStatePressed(_state);
        }
    }
}
