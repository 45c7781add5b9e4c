/*
 * Checks the game views: the portable monitor's cameras, the map camera driven by touch gestures,
 * and the views the level switches to. Assertions look for log lines and compare their positions,
 * and one helper counts how many times a line occurs.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class ViewTests
    {
        const string IntoLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        /// <summary>
        /// Split removes every non-overlapping occurrence, giving one more piece than there are
        /// matches: "abab" split on "ab" gives three pieces, so the count is 2, and text without
        /// the part gives 1 piece, so 0.
        /// </summary>
        static int Count(string text, string part)
        {
            return text.Split(part).Length - 1;
        }

        [Fact]
        public void MonitorCamerasSelectSightTheXenoGetDisabledAndTheMonitorFollowsNightfall()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            // Camera2_Lab is tapped twice, but only one select is expected at 543, so the second
            // tap must not select it again. The two Nightfall values step the countdown through
            // its warnings for the monitor.
            string output = HostRun.Run(IntoLevel + "tap AmandaOffice/PortableMonitor\nwait 1\ntap Cameras/Camera2_Lab/MapVisual\nwait 5\n"
                + "tap Cameras/Camera2_Lab/MapVisual\nwait 1\ntap Cameras/Camera1_Corridor/MapVisual\nwait 1\nconsole Nightfall 310\nwait 10\nconsole Nightfall 3\nwait 12", data);

            Assert.Contains("GameViewController : new view MonitorView", output);
            Assert.Equal(1, Count(output, "Selecting Camera2_Lab monitor camera."));
            // IndexOf returns -1 when a line is missing; the inLab >= 0 check rules that out
            // before the positions are compared.
            int inLab = output.IndexOf("Teleported Xeno to point (31.00, 0.00, 1.00)");
            int sighted = output.IndexOf("Player sighted Xeno in camera Camera2_Lab");
            int outOfLab = output.IndexOf("Teleported Xeno to point (0.00, 0.00, 36.00)");
            int lost = output.IndexOf("XenoLostInLab triggered");
            Assert.True(inLab >= 0 && inLab < sighted && sighted < output.IndexOf("XenoSightedInLab triggered"));
            Assert.Contains("VHSEffect monitor active", output);
            Assert.True(sighted < outOfLab && outOfLab < lost);
            Assert.Contains("LabCameraDisabled triggered", output);
            Assert.Contains("CorridorCameraHighlighted triggered", output);
            Assert.Contains("Selecting Camera1_Corridor monitor camera.", output);
            Assert.Contains("monitor disabledTrue", output);
            // The portable monitor's distortion: light at the first warning, medium nearer nightfall, each reset after a while.
            var tracking = Regex.Matches(output, @"\[CameraFilter\] PortableMonitor ScreenCamera VHS tracking = (\S+)").Select(m => m.Groups[1].Value);
            // Assert.Equal compares the lazily built sequence with the four expected values one by
            // one and in log order, so an extra or missing distortion setting fails the test.
            Assert.Equal(new[] { "0.3", "0.02", "1", "0.02" }, tracking);
        }

        [Fact]
        public void GameViewsSwitchByTouchesAndLevelEvents()
        {
            // No data folder is given and no console commands are used; each "pose" after a
            // gesture logs the camera's resulting position, angle or size.
            string output = HostRun.Run(IntoLevel + "mousedrag 0.2 0.1\nwait 1\npose AmandaOffice/AmandaView/Body/Head/Camera\n"
                + "tap AmandaOffice/PortableMonitor\nwait 1\npinch 2\nwait 1\npose Views/MapView/MapCamera\ndrag Rooms/Lab Rooms/Quarters\nwait 1\n"
                + "pose Views/MapView/MapCamera\nswipe2 0 0.3\nwait 1\ntap AmandaOffice/PortableMonitor\nwait 1");

            Assert.Contains("Start view found AmandaView setting it as active game view!", output);
            Assert.Contains("GameViewController : new view MapView", output);
            Assert.Contains("Camera at (0.00, 1.60, -45.00) turned (353.33, 23.70, 0.00)", output);
            // The map camera's two poses differ only in their first coordinate, 0.00 before the
            // drag from Lab to Quarters and 36.56 after it, while height, angle and size stay the
            // same.
            Assert.Contains("MapCamera at (0.00, 60.00, 0.00) turned (89.98, 0.00, 0.00) size 20.00", output);
            Assert.Contains("MapCamera at (36.56, 60.00, 0.00) turned (89.98, 0.00, 0.00) size 20.00", output);
            Assert.Contains("GameViewController : new view AmandaView", output);
            Assert.Contains("BackInAmandaView triggered", output);
            Assert.Contains("Unable to change view. View has been locked", output);
        }
    }
}
