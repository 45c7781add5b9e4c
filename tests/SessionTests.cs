/*
 * Checks the play session across nightfall, saving, loading, quitting to the menu and continuing.
 * Each test runs with console debugging enabled. It then finds expected lines with the Line
 * helpers, whose returned positions let later searches start after earlier ones and let index
 * comparisons enforce the order of events. Line fails the test itself when text is missing, so
 * each returned index is always a real position.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class SessionTests
    {
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        /// <summary>
        /// Returns a new data folder holding an empty enabledebug.txt, so the console commands in
        /// these scripts are accepted.
        /// </summary>
        static string Debug()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            return data;
        }

        /// <summary>
        /// Searches the whole output and returns the index of the first match of a substring, not
        /// of a whole line.
        /// </summary>
        static int Line(string output, string text)
        {
            int at = output.IndexOf(text);
            Assert.True(at >= 0, "missing: " + text);
            return at;
        }

        [Fact]
        public void NightfallCountsDownWarnsPausesIsSavedAndEndsTheGameInABlackout()
        {
            // The nightfall timer is shortened to 100 seconds, saved and reloaded, and then
            // shortened to 40 seconds. The following 65-second wait gives the countdown time to
            // run through its warnings and reach the blackout.
            string output = HostRun.Run(EnterLevel
                + "console setnightfalltime 100\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\nshow UI_SCENE/Canvas/MapMenu/Eclipse\nwait 4\n"
                + "console save\nwait 1\nconsole load\nwait 8\n"
                + "console setnightfalltime 40\nwait 65\nshow UI_SCENE/Canvas/GameOver", Debug());

            Assert.Contains("Day begins! seconds to nightfall: 480", output);
            // Only a prefix is checked: 100 seconds shows as 01:40, and a few seconds later any
            // 01:3x display matches.
            Assert.Contains("TimeText: 01:3", output);
            int saved = Line(output, "Saved GameState for LEVEL_01");
            // Because Line matches substrings, any restored count whose digits begin with 9
            // passes, such as 95 after about five seconds of the 100 set above.
            int restored = Line(output, "Day begins! seconds to nightfall: 9");
            int warning30 = Line(output, "Nightfall_30s triggered");
            int paused = Line(output, "NIGHTFALL PAUSED True");
            int resumed = Line(output, "NIGHTFALL PAUSED False", paused);
            int warning15 = Line(output, "Nightfall_15s triggered");
            // IndexOf is used directly here, so a missing distortion line gives -1 and the
            // ordering assertion at 279 is what fails.
            int distortion = output.IndexOf("Nightfall_Distortion triggered", warning15);
            int nightfall = Line(output, "Nightfall_Begins triggered");
            int power = Line(output, "PowerSystem Lost power");
            int gameOver = Line(output, "changing state InProgress => GameOver");
            Assert.True(saved < restored && restored < warning30 && warning30 < paused && paused < resumed && resumed < warning15);
            Assert.True(warning15 < distortion && distortion < nightfall && nightfall < power && power < gameOver);
            Assert.Contains("ReasonText: The station went dark.", output);
        }

        [Fact]
        public void ACheckpointIsSavedQuitToTheMenuContinueLoadsTheLevelAndTheCheckpointLoads()
        {
            string data = Debug();
            // The script saves a checkpoint, pauses and quits to the main menu, continues profile
            // 1 from that menu within the same program run, then loads the checkpoint and poses a
            // level object to show the loaded level's contents exist.
            string output = HostRun.Run(EnterLevel
                + "wait 5\nconsole save\nwait 1\ntap UI_SCENE/Canvas/AmandaMenu/PauseButton\nwait 1\ntap UI_SCENE/Canvas/Pause/MainMenuButton\nwait 1\n"
                + "tap UI_SCENE/Canvas/ConfirmMainMenu/YesButton\nwait 8\ntap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\nshow MAIN_MENU/Canvas/SelectProfile\n"
                + "tap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\ntap MAIN_MENU/Canvas/Profile/ContinueButton\nwait 12\n"
                + "tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\nconsole load\nwait 8\npose LEVEL_01/Logic/KillZoneDeath_Yutani", data);

            // The checkpoint is written under the profile's folder as Previous.txt and must hold
            // the level state, including the Lab door's powered-door entry.
            string saved = File.ReadAllText(Path.Combine(data, "SaveData", "PlayerSaves", "Profile1", "Previous.txt"));
            Assert.Contains("\"LevelState\"", saved);
            Assert.Contains("LEVEL_01/Door_Lab/PoweredDoor", saved);
            // The menu state change is searched only after the InProgress => Unstarted change.
            // This skips the Unstarted => MainMenu line from the boot, so the match is the one
            // that follows the quit.
            int menu = Line(output, "changing state Unstarted => MainMenu", Line(output, "changing state InProgress => Unstarted"));
            int loading = Line(output, "LEVEL_01 not the current level, starting level load process..", menu);
            int initialized = Line(output, "Game instance initialized!", loading);
            int waited = Line(output, "Checking save step: 0", initialized);
            Line(output, "changing state MainMenu => InProgress", waited);
            Assert.DoesNotContain("No level by given name", output);
            int applied = Line(output, "Applied saved level state", waited);
            int day = Line(output, "Day begins! seconds to nightfall: ", applied);
            // "Day begins! seconds to nightfall: " is 34 characters long, so day + 34 is where the
            // number starts. The next three characters must differ from 480, which would be a
            // fresh day rather than the applied checkpoint.
            Assert.NotEqual("480", output.Substring(day + 34, 3));
            Assert.Contains("ProfilesText: 1. Profile1 - LEVEL_01", output);
            // Loaded with the map open, the level's parts are built into the level, not into the map's menus of those names.
            Assert.DoesNotContain("Missing powered machine", output);
            Line(output, "KillZoneDeath_Yutani at", applied);
        }

        /// <summary>
        /// Same as the two-argument Line, but the search starts at index after, which callers take
        /// from an earlier Line result. The same text could therefore match right at that position.
        /// </summary>
        static int Line(string output, string text, int after)
        {
            int at = output.IndexOf(text, after);
            Assert.True(at >= 0, "missing after " + after + ": " + text);
            return at;
        }
    }
}
