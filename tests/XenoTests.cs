/*
 * End-to-end tests that play a scripted command list through HostRun and then search the captured
 * text log for the Xeno's expected behaviour. Each test calls Run, which prefixes the EnterLevel
 * script and prepares its own data folder. Event order is proven by chained IndexOf calls that
 * start at an earlier match's position. Positions and roam lines are read back with regexes as
 * two-decimal, invariant-culture floats.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class XenoTests
    {
        /// <summary>
        /// Every command ends in \n, so the test's own commands appended after it become further
        /// script lines; the final console command comes before any of them.
        /// </summary>
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nconsole detailedaidebug\n";

        static string Run(string commands)
        {
            // A new data folder per call keeps runs from sharing saves or settings.
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            // Dropping \r lets expected multi-line text such as the GAME OVER check match on hosts
            // that write CRLF.
            return HostRun.Run(EnterLevel + commands, data).Replace("\r", "");
        }

        [Fact]
        public void TheXenoRunsWhereTheLevelSaysHeadsForADoorSlamAndWaitsAfterAttackingAmanda()
        {
            string output = Run("wait 8\npose LEVEL_01/Xenomorph\nwait 11\npose LEVEL_01/Xenomorph\ntap LEVEL_01/AmandaOffice/LockdownButton\nwait 3\n"
                + "pose LEVEL_01/Xenomorph\nconsole aa\nwait 20");

            // IndexOf returns -1 when the text is absent, so the check that command is greater
            // than 0 asserts presence, and the second search, started at command, proves the
            // decision is logged after the trigger.
            int command = output.IndexOf("XenoToStorageCorner triggered");
            Assert.True(command > 0 && output.IndexOf("Xenomorph decides AlienGoToHibernateLocation", command) > 0);
            Assert.Contains("set hibernation location: (8.00, 0.00, 38.00)", output);
            Assert.Contains("Xenomorph at (8.00, 0.00, 38.00)", output);
            int noise = output.IndexOf("Alien hears random noise (0.00, 0.00, 16.00)");
            Assert.True(noise > 0 && output.IndexOf("Xenomorph decides AlienInvestigateNoise", noise) > 0);
            // It turns towards the slammed door, south of it.
            MatchCollection poses = Regex.Matches(output, @"Xenomorph at \([-\d.]+, [-\d.]+, (-?[\d.]+)\)");
            // Every "Xenomorph at" line is matched in log order; index 1 is the pose just before
            // the lockdown noise and index 2 the pose after it.
            float beforeNoise = float.Parse(poses[1].Groups[1].Value, CultureInfo.InvariantCulture);
            float afterNoise = float.Parse(poses[2].Groups[1].Value, CultureInfo.InvariantCulture);
            // The pose must move south by more than one unit, for example 38.00 to 30.00 passes
            // while 38.00 to 37.50 fails; the message shows both values.
            Assert.True(afterNoise < beforeNoise - 1f, beforeNoise + " -> " + afterNoise);
            Assert.Contains("CinematicPlayer XenoAttacksAmanda on play", output);
            int aftermath = output.IndexOf("Aftermath triggered");
            Assert.True(aftermath > 0 && output.IndexOf("HIBERNATION CANCELLED BY TIMER", aftermath) > 0);
        }

        [Fact]
        public void TheXenoKillsACrewMemberAndTheKillZoneEndsTheGame()
        {
            // Left alone, the Xeno roams and later catches Thorncroft. Yutani, sent to the Storage while it is in the duct, walks
            // into the kill zone.
            string output = Run("wait 208\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\n"
                + "drag LEVEL_01/Crew/Yutani LEVEL_01/NavNodes/Node_Corridor LEVEL_01/NavNodes/Node_Storage\nwait 60\nshow UI_SCENE/Canvas/GameOver");

            // The catch must come after the chase begins, not merely somewhere in the log.
            int chase = output.IndexOf("Alien chase state change from: NotChasing to ChasingVisual");
            Assert.True(chase > 0 && output.IndexOf("Xeno caught Thorncroft", chase) > 0);
            Assert.Contains("Thorncroft Died!!", output);
            Assert.Contains("Gameover check npc alive: 1", output);
            Assert.Contains("Setting the GENERAL.ONLY_ONE_ALIVE to false  alive = 3", output);
            Assert.Contains("KillZoneDeath_Yutani triggered", output);
            Assert.Contains("Yutani Died!!", output);
            Assert.Contains("Gameover check npc alive: 0", output);
            Assert.Contains("PlaySession : changing state InProgress => GameOver", output);
            Assert.Contains("TitleText: GAME OVER\nReasonText: The whole crew is dead.", output);
        }

        [Fact]
        public void TheXenoTravelsTheDuctAtItsHeightOverAShutDoorAndClimbsOutAtTheOtherEntrance()
        {
            // After roaming long enough it climbs in and out at the Storage; after its kill it climbs in at the Quarters entrance,
            // travels the duct over the Storage's wall while the lockdown holds the door below shut, and climbs out at the Storage.
            string poses = string.Concat(Enumerable.Repeat("wait 5\npose LEVEL_01/Xenomorph\n", 47));
            // The script is 47 five-second poses, the lockdown, 20 one-second poses, then the
            // first sixth of the pose text (242 of its 1457 characters).
            string output = Run("wait 8\n" + poses + "wait 2\ntap LEVEL_01/AmandaOffice/LockdownButton\n"
                + string.Concat(Enumerable.Repeat("wait 1\npose LEVEL_01/Xenomorph\n", 20)) + poses.Substring(0, poses.Length / 6));

            int shut = output.IndexOf("LockdownDoor_Storage : door closed");
            int open = output.IndexOf("LockdownDoor_Storage : door open", shut);
            // LastIndexOf searches backwards from shut, so this finds the last climb-in before the
            // door closed.
            int climbedIn = output.LastIndexOf("AirDuctAnimatedClimber targAnchor:Top", shut);
            Assert.True(climbedIn > 0 && output.IndexOf("Xeno caught Thorncroft") < climbedIn);
            // Between climbing in and the door closing it is posed at duct height at the Quarters
            // entrance.
            Assert.Contains("Xenomorph at (-32.00, 3.00, 8.00)", output.Substring(climbedIn, shut - climbedIn));
            // While the door is shut it must be at height 3 with z from 15.00 to 17.99, over the
            // Storage's wall.
            Assert.Matches(@"Xenomorph at \([-\d.]+, 3\.00, 1[5-7]\.\d\d\)", output.Substring(shut, open - shut));
            int climbedOut = output.IndexOf("AirDuctAnimatedClimber targAnchor:Bottom", open);
            // The first ground-level pose after climbing out is the one checked.
            Match outside = Regex.Match(output.Substring(climbedOut), @"Xenomorph at \([-\d.]+, 0\.00, ([\d.]+)\)");
            Assert.True(float.Parse(outside.Groups[1].Value, CultureInfo.InvariantCulture) > 20f, outside.Value);
            // It takes an entrance only once the duct cooldown is over (20 s roaming outside, 30 s travelling inside), or after a kill.
            MatchCollection switches = Regex.Matches(output, @"Xeno switched areas at ([\d.]+)");
            Assert.True(switches.Count >= 4);
            // Every logged switch time must be at least 20, the shorter of the two cooldowns.
            Assert.All(switches, m => Assert.True(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) >= 20f, m.Value));
        }

        [Fact]
        public void ARunningMotionTrackerSendsTheXenoToHideAtTheNearestResetPointUntilItIsSwitchedOff()
        {
            // Tapping the tracker a second time switches it off.
            string tracker = "tap LEVEL_01/createdMTZRoot/MotionTracker_Lab\n", pose = "pose LEVEL_01/Xenomorph\n";
            string output = Run("wait 8\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\n" + tracker + "wait 15\n" + pose + "wait 10\n" + pose
                + tracker + "wait 10\n" + pose);

            int hide = output.IndexOf("XenoHidesFromTrackers triggered");
            int stop = output.IndexOf("XenoStopsHiding triggered");
            Assert.True(hide > 0 && stop > hide);
            Assert.Contains("set hibernation location: (0.00, 0.00, 36.00)", output.Substring(hide, stop - hide));
            // Exactly two poses lie at the reset point while it hides: the ones after the 15 s and
            // 10 s waits with the tracker running.
            Assert.Equal(2, Regex.Matches(output.Substring(hide, stop - hide), @"Xenomorph at \(0\.00, 0\.00, 36\.00\)").Count);
            Assert.DoesNotContain("Xenomorph roams", output.Substring(hide, stop - hide));
            Assert.Contains("Xenomorph roams", output.Substring(stop));
            // The final pose, after switching off, must be somewhere else.
            Assert.DoesNotMatch(@"Xenomorph at \(0\.00, 0\.00, 36\.00\)", output.Substring(stop));
        }

        [Fact]
        public void TheXenoRoamsAwayFromTheCorridorsRepellentOnlyWhileItIsNear()
        {
            // A noise at the lockdown door brings the Xeno out of the Storage to the Corridor's lure, by the repellent at (10, 0, -4).
            string output = Run("wait 28\ntap LEVEL_01/AmandaOffice/LockdownButton\nwait 45");

            // Groups 1 to 4 are the from and to x and z; group 5 is the rest of the line, and only
            // that exact suffix counts as Away.
            var roams = Regex.Matches(output, @"Xenomorph roams from \(([-\d.]+), [-\d.]+, ([-\d.]+)\) to \(([-\d.]+), [-\d.]+, ([-\d.]+)\)(.*)")
                .Select(m => new
                {
                    Away = m.Groups[5].Value == " away from XenoRepellent_Corridor",
                    Cos = CosToRepellent(Number(m, 1), Number(m, 2), Number(m, 3), Number(m, 4)),
                }).ToList();
            Assert.Contains("Xeno ate cookie XenoCookie_Corridor", output);
            Assert.Contains(roams, r => r.Away);
            // A cosine below -0.34 means the roam heads more than about 110 degrees away from the
            // repellent.
            Assert.All(roams.Where(r => r.Away), r => Assert.True(r.Cos < -0.34f, "cos " + r.Cos));
            // A roam towards the repellent's side that is not marked Away shows the repellent acts
            // only when the Xeno is near.
            Assert.Contains(roams, r => !r.Away && r.Cos > 0f);
        }

        static float Number(Match m, int group)
        {
            return float.Parse(m.Groups[group].Value, CultureInfo.InvariantCulture);
        }

        // The cosine of the angle between the way to the repellent and the way the Xeno roams.
        static float CosToRepellent(float fromX, float fromZ, float toX, float toZ)
        {
            // From (0, 0) to (20, -8) gives a = (10, -4) and b = (20, -8), a dot product of 232
            // over sqrt(116 * 464) = 232, so cos 1; roaming to (-10, 4) gives -116 / 116 = -1.
            float ax = 10f - fromX, az = -4f - fromZ, bx = toX - fromX, bz = toZ - fromZ;
            // A roam of zero length divides 0 by 0 and gives NaN, which fails both the less-than
            // and greater-than checks made by the repellent test.
            return (float)((ax * bx + az * bz) / System.Math.Sqrt((ax * ax + az * az) * (bx * bx + bz * bz)));
        }
    }
}
