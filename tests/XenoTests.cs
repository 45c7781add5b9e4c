using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class XenoTests
    {
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nconsole detailedaidebug\n";

        static string Run(string commands)
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            return HostRun.Run(EnterLevel + commands, data).Replace("\r", "");
        }

        [Fact]
        public void TheXenoRunsWhereTheLevelSaysHeadsForADoorSlamAndWaitsAfterAttackingAmanda()
        {
            string output = Run("wait 8\npose LEVEL_01/Xenomorph\nwait 11\npose LEVEL_01/Xenomorph\ntap LEVEL_01/AmandaOffice/LockdownButton\nwait 3\n"
                + "pose LEVEL_01/Xenomorph\nconsole aa\nwait 20");

            int command = output.IndexOf("XenoToStorageCorner triggered");
            Assert.True(command > 0 && output.IndexOf("Xenomorph decides AlienGoToHibernateLocation", command) > 0);
            Assert.Contains("set hibernation location: (8.00, 0.00, 38.00)", output);
            Assert.Contains("Xenomorph at (8.00, 0.00, 38.00)", output);
            int noise = output.IndexOf("Alien hears random noise (0.00, 0.00, 16.00)");
            Assert.True(noise > 0 && output.IndexOf("Xenomorph decides AlienInvestigateNoise", noise) > 0);
            // It turns towards the slammed door, south of it.
            MatchCollection poses = Regex.Matches(output, @"Xenomorph at \([-\d.]+, [-\d.]+, (-?[\d.]+)\)");
            float beforeNoise = float.Parse(poses[1].Groups[1].Value, CultureInfo.InvariantCulture);
            float afterNoise = float.Parse(poses[2].Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.True(afterNoise < beforeNoise - 1f, beforeNoise + " -> " + afterNoise);
            Assert.Contains("CinematicPlayer XenoAttacksAmanda on play", output);
            int aftermath = output.IndexOf("Aftermath triggered");
            Assert.True(aftermath > 0 && output.IndexOf("HIBERNATION CANCELLED BY TIMER", aftermath) > 0);
        }

        [Fact]
        public void TheXenoIsLuredKillsACrewMemberTravelsTheDuctsAndTheKillZoneEndsTheGame()
        {
            // Yutani, sent to the Storage, hides from the Xeno, which turns to a lure; sent again, Yutani is caught. Thorncroft, sent
            // there while the Xeno travels the ducts, walks into the kill zone.
            string route = " LEVEL_01/NavNodes/Node_Corridor LEVEL_01/NavNodes/Node_Storage\n";
            string output = Run("wait 10\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\ndrag LEVEL_01/Crew/Yutani" + route + "wait 61\n"
                + "drag LEVEL_01/Crew/Yutani" + route + "wait 60\ndrag LEVEL_01/Crew/Thorncroft" + route + "wait 60\nshow UI_SCENE/Canvas/GameOver");

            int chase = output.IndexOf("Alien chase state change from: NotChasing to ChasingVisual");
            int lured = output.IndexOf("Xenomorph decides AlienGoToCookie", chase);
            Assert.True(chase > 0 && lured > 0 && output.IndexOf("Xeno ate cookie XenoCookie_Corridor", lured) > 0);
            Assert.Contains("Xeno caught Yutani", output);
            Assert.Contains("Yutani Died!!", output);
            Assert.Contains("Gameover check npc alive: 1", output);
            Assert.Contains("Setting the GENERAL.ONLY_ONE_ALIVE to false  alive = 3", output);
            Assert.True(Regex.Matches(output, "Xeno switched areas").Count >= 2);
            Assert.Contains("KillZoneDeath_Thorncroft triggered", output);
            Assert.Contains("Thorncroft Died!!", output);
            Assert.Contains("Gameover check npc alive: 0", output);
            Assert.Contains("PlaySession : changing state InProgress => GameOver", output);
            Assert.Contains("TitleText: GAME OVER\nReasonText: The whole crew is dead.", output);
        }
    }
}
