/*
 * Runs the game host three times against one new data folder, checking its log output and the
 * saved player data file, so each run starts from the files the run before it left behind.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootsToTheMainMenuTheLicenceIsRefusedAndTheNextRunReadsThePlayerData()
        {
            string data = HostRun.NewDataFolder();
            // The script gives one command per line: it waits, shows the UI scene, ticks the
            // privacy toggle and presses accept, then waits again before showing the main menu.
            string output = HostRun.Run("wait 10\nshow UI_SCENE\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\nshow MAIN_MENU", data);

            Assert.Contains("LOADING ENTRYSCENE", output);
            Assert.Contains("Loaded : UI_SCENE", output);
            Assert.Contains("Loaded : MAIN_MENU", output);
            Assert.Contains("PlaySession : changing state Unstarted => MainMenu", output);
            Assert.Contains("MendelLicenseChecker isValid:False from:NOT_LICENSED", output);
            Assert.Contains("TitleText: PRIVACY POLICY", output);
            Assert.Contains("NewGameText: NEW GAME", output);
            string playerData = File.ReadAllText(Path.Combine(data, "SaveData", "PlayerData.txt"));
            // The refused licence leaves this flag false in the saved file.
            Assert.Contains("\"InitialLicenseCheckBeenDone\": false", playerData);

            // Reuses the same folder, so this run must find the player data written above.
            string second = HostRun.Run("wait 2", data);
            Assert.Contains("Loaded player data.", second);
            Assert.DoesNotContain("No saved player data found", second);

            // An emptied player data file is replaced by new player data, and the start goes on to the privacy policy.
            File.WriteAllText(Path.Combine(data, "SaveData", "PlayerData.txt"), "");
            string emptied = HostRun.Run("wait 3\nshow UI_SCENE", data);
            Assert.Contains("TitleText: PRIVACY POLICY", emptied);
            Assert.DoesNotContain("NullReferenceException", emptied);
        }
    }
}
