/*
 * Checks the main menu, settings, profiles and audio by running the game several times against one
 * data folder per test. What an earlier run saves, such as the accepted privacy policy, the
 * language and the volumes, must be read back by the later runs. The tests assert both on the
 * returned log and on SaveData/PlayerData.txt. No enabledebug.txt is written here, so these
 * scripts use no console commands.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Opens the profile screen for profile 1, waiting 2 seconds after each tap; callers add
        /// the NewGame or Continue tap themselves.
        /// </summary>
        const string Profile1 = "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n";

        [Fact]
        public void MainMenuSettingsProfilesAndQuit()
        {
            string data = HostRun.NewDataFolder();
            // The script contains two QuitButton taps: the first is cancelled in the confirm
            // dialog and the second is confirmed. It ends with "ping", so the check at 117 also
            // covers a command given after the quit.
            string first = HostRun.Run("wait 3\nshow UI_SCENE/Canvas/PrivacyPolicy\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
                + "tap MAIN_MENU/Canvas/MainMenu/SettingsButton\nwait 1\ntap UI_SCENE/Canvas/Settings/AudioButton\nwait 1\n"
                + "slide UI_SCENE/Canvas/AudioSettings/MusicSlider 0.3\ntap UI_SCENE/Canvas/AudioSettings/BackButton\nwait 1\n"
                + "tap UI_SCENE/Canvas/Settings/LanguageButton\nwait 1\ntap UI_SCENE/Canvas/LanguageSettings/FrenchButton\n"
                + "tap UI_SCENE/Canvas/LanguageSettings/BackButton\nwait 1\ntap UI_SCENE/Canvas/Settings/BackButton\nwait 1\n"
                + "show MAIN_MENU/Canvas/MainMenu\ntap MAIN_MENU/Canvas/MainMenu/HardcoreButton\nwait 3\n"
                + "tap MAIN_MENU/Canvas/MainMenu/QuitButton\nwait 1\ntap MAIN_MENU/Canvas/ConfirmDialog/CancelButton\nwait 1\n"
                + "show MAIN_MENU/Canvas/MainMenu\ntap MAIN_MENU/Canvas/MainMenu/QuitButton\nwait 1\ntap MAIN_MENU/Canvas/ConfirmDialog/ConfirmButton\nwait 1\nping", data);

            Assert.Contains("TitleText: PRIVACY POLICY", first);
            Assert.Contains("MusicVolume set to 0.3", first);
            Assert.Contains("NewGameText: NOUVELLE PARTIE", first);
            // Exactly two licence-check lines are expected in this run, so an extra or missing
            // check also fails the test, not just a wrong result.
            Assert.Equal(2, Regex.Matches(first, "MendelLicenseChecker isValid:False").Count);
            Assert.DoesNotContain("OpeningCinematic", first);
            Assert.Equal(3, Regex.Matches(first, "Showing MainMenu Menuview").Count);
            Assert.Contains("Exitting the Game", first);
            Assert.DoesNotContain("unknown command", first);
            // The player data is JSON-like text with a space after each colon; the assertions
            // match that exact spacing, so a change in the save format breaks them.
            string playerData = File.ReadAllText(Path.Combine(data, "SaveData", "PlayerData.txt"));
            Assert.Contains("\"AcceptedPrivacyPolicy\": true", playerData);
            Assert.Contains("\"Language\": \"fr\"", playerData);
            Assert.Contains("\"MusicVolume\": 0.3", playerData);

            // This script has no privacy-policy taps, so the run only reaches the level if the
            // acceptance saved by the first run is read back; the check below confirms the policy
            // screen never appears.
            string second = HostRun.Run("wait 3\n" + Profile1 + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8", data);
            Assert.DoesNotContain("Showing PrivacyPolicy", second);
            Assert.Contains("Localization changed to fr", second);
            Assert.Contains("Loaded : LEVEL_01", second);

            // Continue is used here, so the level must be found through the progress the second
            // run left in the same data folder.
            string third = HostRun.Run("wait 3\n" + Profile1 + "tap MAIN_MENU/Canvas/Profile/ContinueButton\nwait 8", data);
            Assert.Contains("LEVEL_01 not the current level, starting level load process..", third);
            Assert.Contains("Loaded : LEVEL_01", third);
        }

        [Fact]
        public void AudioFollowsTheSettingsTheMusicStatesAndThePause()
        {
            string data = HostRun.NewDataFolder();
            // This first run only stores an SFX volume of 0.4; the second run never touches the
            // slider, so the 0.4 on the SFX bus at 145 has to come from the saved player data.
            HostRun.Run("wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
                + "tap MAIN_MENU/Canvas/MainMenu/SettingsButton\nwait 1\ntap UI_SCENE/Canvas/Settings/AudioButton\nwait 1\n"
                + "slide UI_SCENE/Canvas/AudioSettings/SFXSlider 0.4\ntap UI_SCENE/Canvas/AudioSettings/BackButton\nwait 1", data);

            // Tapping Thorncroft and then the Slot2 StopGoButton sets up the chase, and the pause
            // and resume are placed while its music plays; the checks at 150 and 151 expect
            // exactly event:/Music/Chase to be held by the paused bus.
            string output = HostRun.Run("wait 3\n" + Profile1 + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n"
                + "tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\ntap LEVEL_01/Crew/Thorncroft\nwait 1\ntap UI_SCENE/Canvas/MapMenu/Crew/Slots/Slot2/Selected/StopGoButton\nwait 10\n"
                + "tap UI_SCENE/Canvas/MapMenu/PauseButton\nwait 2\ntap UI_SCENE/Canvas/Pause/ResumeButton\nwait 20", data);
            // The "\n" in these patterns requires the two lines to be adjacent in the log, not
            // just both present.
            Assert.Matches(@"Initializing AudioManager[\s\S]*\[FMOD\] bank loaded: Master Bank\n\[FMOD\] bank loaded: Master Bank.strings", output);
            Assert.Matches(@"\[AUDIO\]\[1\.\d+\] : SFXVolume set to 0\.4\n\[FMOD\] bus:/SFX volume = 0\.4", output);
            Assert.Matches(@"state change => Explore\n\[FMOD\] start event:/Music/Explore\n\[FMOD\] start event:/Ambience/Station", output);
            Assert.Matches(@"Checkpoint triggered[\s\S]*stop event:/Music/Explore\n\[FMOD\] stop event:/Ambience/Station\n.*state change Explore => Chase\n\[FMOD\] start event:/Music/Chase", output);
            Assert.Matches(@"Intro triggered[\s\S]*\[FMOD\] start event:/SFX/Alarm", output);
            // Assert.Single makes the alarm event a one-off: a second start of event:/SFX/Alarm
            // anywhere in the log fails.
            Assert.Single(Regex.Matches(output, @"start event:/SFX/Alarm"));
            Assert.Contains("Pausing MasterBus!\n[FMOD] bus:/ paused with its playing events: event:/Music/Chase", output);
            Assert.Contains("Unpausing MasterBus!\n[FMOD] bus:/ unpaused with its playing events: event:/Music/Chase", output);

            // Thorncroft, told to stop, is moved into the Storage by the level and meets the Xeno: as it closes in on the crew, the chase
            // music's Distance parameter follows it down.
            Match chase = Regex.Match(output, @"to ChasingVisual[\s\S]*?(Xeno caught|\z)");
            // The chase slice runs lazily from the first "to ChasingVisual" to the first "Xeno
            // caught", or to the end of the text (\z) if the Xeno never catches anyone. Only the
            // Distance values inside that slice are collected, in log order.
            float[] distances = Regex.Matches(chase.Value, @"event:/Music/Chase Distance = ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
            // At least three samples are required, and the first must exceed the last by more than
            // 3. For example, 12.5 followed by 8.0 passes, because 12.5 > 8.0 + 3 = 11.0.
            Assert.True(distances.Length >= 3 && distances[0] > distances[distances.Length - 1] + 3f, "chase distances: " + string.Join(", ", distances));
        }
    }
}
