// The game settings page: the low quality toggle, and the leaderboards/achievements button where the platform has game services (the debug console can override that).
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class GameSettingsMenuView : AnimatedMenuView
    {
        /// <summary>
        /// When set, the next field alone decides UseLBAchiMenu, whatever the platform.
        /// </summary>
        public static bool overrideUseLBAchiMenu = false;
        public static bool overrideUseLBAchiMenuValue = false;

        public Toggle LowQualityToggle;
        public GameObject LeaderboardsAndAchievementsButton;

        public static bool UseLBAchiMenu
        {
            get
            {
                if (overrideUseLBAchiMenu)
                    return overrideUseLBAchiMenuValue;
                // Otherwise only Android and iOS builds show the button.
                return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
            }
        }

        /// <summary>
        /// Read each time the page is enabled, so changes to the override or the saved setting show
        /// the next time it opens.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (LeaderboardsAndAchievementsButton != null)
                LeaderboardsAndAchievementsButton.SetActive(UseLBAchiMenu);
            // Skipped while no player data is loaded, leaving the toggle as it was.
            if (LowQualityToggle != null && MendelTools.SaveSystem.PlayerData != null)
                LowQualityToggle.isOn = MendelTools.SaveSystem.PlayerData.GameSettings.lowQualityMode;
        }

        public void LowQualityToggled(bool value)
        {
            // Expects PlayerData to be loaded; each change of the toggle is written straight to
            // saved player data.
            MendelTools.SaveSystem.PlayerData.GameSettings.lowQualityMode = value;
            MendelTools.SaveSystem.SavePlayerData();
        }
    }
}
