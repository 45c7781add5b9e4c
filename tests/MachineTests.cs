/*
 * Drives the game through command scripts and checks its log for how LEVEL_01's powered machines
 * and lockdown door behave. Each test builds a newline-separated script and passes it to
 * RunWithConsole. RunWithConsole adds the route into the level and runs the script against a fresh
 * data folder with the console enabled. The test then looks in the returned text for expected
 * lines, how many times they occur or their order. The tests share no state, because every run
 * gets its own folder from HostRun.NewDataFolder.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class MachineTests
    {
        /// <summary>
        /// Accepts the privacy policy, starts a new game on profile 1 and waits in all 3 + 2 + 2 +
        /// 2 + 8 = 17 seconds so the level is loaded before the test's own commands run; the
        /// trailing newline lets those commands be appended directly.
        /// </summary>
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        /// <summary>
        /// Each call makes a new data folder, so saves and settings never leak from one test into
        /// another. The empty enabledebug.txt must exist before the run starts, or console commands
        /// such as "console Nightfall" are refused.
        /// </summary>
        static string RunWithConsole(string commands)
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            return HostRun.Run(EnterLevel + commands, data);
        }

        [Fact]
        public void PowerGoesToTappedMachinesUntilSpentIsFreedAgainAndIsLostAtNightfall()
        {
            // These prefixes end in a slash and are completed with a machine name, so each "tap"
            // line addresses one child of the doors or trackers root.
            string doors = "tap LEVEL_01/createdPoweredDoorsRoot/", trackers = "tap LEVEL_01/createdMTZRoot/";
            // Posing the Quarters door's map visual logs its current colour; the script does this
            // before powering the door, after powering it and after nightfall, which gives the
            // three colour lines checked below.
            string marker = "pose LEVEL_01/createdPoweredDoorsRoot/Door_Quarters/MapVisual\n";
            // Door_Lab is tapped twice: the first tap spends power on it and the second, after the
            // trackers, gives that power back.
            string output = RunWithConsole("tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\nshow UI_SCENE/Canvas/MapMenu\n" + marker
                + doors + "Door_Quarters\nwait 1\n" + marker + doors + "Door_Lab\nwait 1\n" + trackers + "MotionTracker_Lab\nwait 1\n"
                + trackers + "MotionTracker_Storage\nwait 1\nshow UI_SCENE/Canvas/MapMenu\n" + doors + "Door_Lab\nwait 1\n"
                + "show UI_SCENE/Canvas/MapMenu\nconsole Nightfall 1\nwait 8\n" + marker);

            Assert.Contains("PowerText: POWER (5 / 5)", output);
            Assert.Contains("Door_Quarters : door Closed", output);
            Assert.Contains("Door_Quarters powered up (4 / 5)", output);
            Assert.Contains("DoorPowered triggered", output);
            Assert.Contains("PlayerPoweredDoor triggered", output);
            // Taken together, the expected power texts give a worked count: 5 at the start, 4
            // after Door_Quarters, 3 after Door_Lab, and 0 after MotionTracker_Lab, so that
            // tracker took 3. Nothing is left for MotionTracker_Storage, and tapping Door_Lab
            // again returns its 1 unit, which gives 1 / 5.
            Assert.Contains("MotionTracker_Lab powered up (0 / 5)", output);
            Assert.Contains("MotionTracker_Storage can't power up: InsuffientPower (0 / 5)", output);
            Assert.Contains("PowerText: POWER (0 / 5)", output);
            Assert.Contains("Door_Lab : door Open", output);
            Assert.Contains("PowerText: POWER (1 / 5)", output);
            Assert.Contains("PowerSystem Lost power", output);
            Assert.Contains("PowerLost triggered", output);
            // PoweredVisualizer: unpowered, powered, then offline at nightfall (GlobalGameSettings' colours)
            Assert.Contains("color RGBA(0.522, 0.663, 0.753, 1.000)", output);
            Assert.Contains("color RGBA(0.859, 0.784, 0.376, 1.000)", output);
            Assert.Contains("color RGBA(0.557, 0.557, 0.557, 1.000)", output);
        }

        [Fact]
        public void LockdownShutsTheDoorForItsDurationThenCoolsDownAndRefusesAtNightfall()
        {
            string button = "tap LEVEL_01/AmandaOffice/LockdownButton\n";
            string output = RunWithConsole(button + "wait 3\n" + button + "wait 3\n" + button + "wait 6\n" + button + "wait 12\n"
                + "tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\ntap LEVEL_01/createdMTZRoot/MotionTracker_Storage\nwait 7\n"
                + "console Nightfall 1\nwait 8\n" + button + "wait 1");

            // The script has five button taps, and three of them are expected to be refused, so
            // only two taps can start a lockdown. The third expected start must therefore come
            // from the Storage tracker step that triggers SealOnStorageTracker.
            Assert.Equal(3, Regex.Matches(output, "LockdownStarted triggered").Count);
            Assert.Equal(3, Regex.Matches(output, "LockdownDoor_Storage : door closed").Count);
            Assert.Equal(3, Regex.Matches(output, "LockdownEnded triggered").Count);
            Assert.Equal(3, Regex.Matches(output, "LockdownDoor_Storage : door open").Count);
            Assert.Equal(3, Regex.Matches(output, "Player tapped LockdownButton but lockdown is not available").Count);
            Assert.Contains("SealOnStorageTracker triggered", output);
        }

        [Fact]
        public void ACrewMemberRoutedThroughTheLockdownDoorWaitsAtItWhileItIsShut()
        {
            // Yutani (the Xeno out of the way) is routed through the lockdown door as the lockdown starts.
            string output = RunWithConsole("console dx\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\n"
                + "drag LEVEL_01/Crew/Yutani LEVEL_01/NavNodes/Node_Corridor LEVEL_01/NavNodes/Node_Storage\nwait 12\n"
                + "tap UI_SCENE/Canvas/MapMenu/AmandaButton\nwait 1\ntap LEVEL_01/AmandaOffice/LockdownButton\nwait 13\npose LEVEL_01/Crew/Yutani");

            // The blocked message is searched only from the door-closed message onward, so a block
            // logged before the lockdown does not satisfy the ordering check.
            int closed = output.IndexOf("LockdownDoor_Storage : door closed");
            int blocked = output.IndexOf("Yutani PATH BLOCKED", closed);
            int open = output.IndexOf("LockdownDoor_Storage : door open");
            Assert.True(closed > 0 && blocked > closed && blocked < open);
            // Once it opens he walks on through it.
            Match pose = Regex.Match(output.Substring(open), @"Yutani at \(0.00, 0.00, ([\d.]+)\)");
            // The log writes decimals with a dot, so parsing must use the invariant culture; under
            // a culture with a decimal comma the number would not read back correctly.
            Assert.True(float.Parse(pose.Groups[1].Value, CultureInfo.InvariantCulture) > 16f, pose.Value);
        }
    }
}
