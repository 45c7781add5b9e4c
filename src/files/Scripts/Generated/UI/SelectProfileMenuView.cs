// The main menu's profile list: shows the save profiles and makes the chosen one current before opening the profile menu.
using System.Collections.Generic;
using System.Text;
using TalvaTix.SaveData;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class SelectProfileMenuView : AnimatedMenuView
    {
        public Text ProfilesText;
        public ProfileMenuView ProfileMenu;

        protected override void OnEnable()
        {
            base.OnEnable();
            // The list is rebuilt each time the view is enabled, so profiles added or saved since
            // the view was last shown also appear.
            UpdateProfiles();
        }

        public void UpdateProfiles()
        {
            if (ProfilesText == null)
                return;

            List<MendelGameProfile> profiles = MendelTools.SaveSystem.ProgressList;
            StringBuilder text = new StringBuilder();
            // The null check is part of the loop condition, so a missing ProgressList just
            // produces empty text.
            for (int i = 0; profiles != null && i < profiles.Count; i++)
            {
                MendelGameState last = profiles[i].PreviousSavedState;
                // The profile's name is the last folder of SaveFolder, and the trailing slashes
                // are trimmed first because GetFileName would otherwise return an empty string.
                // For example, "Saves/Profile2/" becomes "2. Profile2", followed by " - " and the
                // level name when there is a saved state.
                text.AppendLine((i + 1) + ". " + System.IO.Path.GetFileName(profiles[i].SaveFolder.TrimEnd('/')) + (last != null ? " - " + last.LevelName : string.Empty));
            }
            ProfilesText.text = text.ToString();
        }

        public void SelectProfile(int index)
        {
            List<MendelGameProfile> profiles = MendelTools.SaveSystem.ProgressList;
            // The index is 0-based and follows the list order above, although the text numbers
            // from 1.
            if (profiles == null || index < 0 || index >= profiles.Count)
                return;

            // The profile is made current before the view changes, so ProfileMenu opens with the
            // chosen profile already selected.
            MendelTools.SaveSystem.SelectProfile(profiles[index]);
            if (ProfileMenu != null)
                MenuViewController.ChangeView(ProfileMenu);
        }
    }
}
