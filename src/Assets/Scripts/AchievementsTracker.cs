// Tracks the player's achievements: progress (0-100) per achievement id, kept in PlayerPrefs; reaching 100 unlocks it.
using UnityEngine;

namespace TalvaTix
{
    public class AchievementsTracker : ExtendedBehavior
    {
        public static bool doShowDebugAchiNotifications = false;

        private const string KeyPrefix = "achievement_";

        /// <summary>
        /// Stored progress for the id, or 0 when nothing has been saved for it yet.
        /// </summary>
        private int GetProgress(string achievementID)
        {
            return PlayerPrefs.GetInt(KeyPrefix + achievementID, 0);
        }

        public void TryUnlock(string achievementID, int percentage = 100)
        {
            // The check uses the raw percentage, so progress never goes down: stored 40 with 30
            // asked returns here, while stored 40 with 150 asked passes and is clamped to 100.
            if (string.IsNullOrEmpty(achievementID) || GetProgress(achievementID) >= percentage)
                return;

            percentage = Mathf.Clamp(percentage, 0, 100);
            PlayerPrefs.SetInt(KeyPrefix + achievementID, percentage);
            // Writes the preferences at once, so progress survives a crash right after.
            PlayerPrefs.Save();

            string message = percentage >= 100 ? "Achievement unlocked: " + achievementID : "Achievement " + achievementID + " progress " + percentage + "%";
            Debug.Log(LogText.System(message));
            if (doShowDebugAchiNotifications)
                DrarenixImportantLog.Log(message, 5f, false);
        }
    }
}
