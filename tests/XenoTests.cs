using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class XenoTests
    {
        [Fact]
        public void TheXenoKillsACrewMemberTravelsTheDuctsAttacksAmandaJoltsAtANoiseAndTheKillZoneEndsTheGame()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            string output = HostRun.Run("wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
                + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
                + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nconsole detailedaidebug\nwait 200\nconsole aa\nwait 20\n"
                + "tap LEVEL_01/AmandaOffice/LockdownButton\nwait 9\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\n"
                + "drag LEVEL_01/Crew/Yutani LEVEL_01/NavNodes/Node_LabDoor LEVEL_01/NavNodes/Node_Corridor LEVEL_01/NavNodes/Node_Storage\n"
                + "wait 60\nshow UI_SCENE/Canvas/GameOver", data).Replace("\r", "");

            Assert.Contains("XenoToQuarters triggered", output);
            Assert.Contains("set hibernation location: (-26.00, 0.00, 4.00)", output);
            Assert.Contains("Alien chase state change from: NotChasing to ChasingVisual", output);
            Assert.Contains("Xeno caught Thorncroft", output);
            Assert.Contains("Thorncroft Died!!", output);
            Assert.Contains("Gameover check npc alive: 1", output);
            Assert.Equal(2, Regex.Matches(output, "Xeno switched areas").Count);
            Assert.Contains("CinematicPlayer XenoAttacksAmanda on play", output);
            Assert.Contains("Aftermath triggered", output);
            Assert.Contains("HIBERNATION CANCELLED BY TIMER", output);
            // The lockdown door slams: the Xeno hears it and jolts.
            int noise = output.IndexOf("Alien hears random noise (0.00, 0.00, 16.00)");
            Assert.True(noise > 0);
            Assert.Contains("Xeno decides AlienJolt", output.Substring(noise, output.IndexOf("LockdownDoor_Storage : door closed") - noise));
            // Yutani, routed into the Storage, dies in its kill zone; with no crew left the game is over.
            Assert.Contains("KillZoneDeath_Yutani triggered", output);
            Assert.Contains("Yutani Died!!", output);
            Assert.Contains("Gameover check npc alive: 0", output);
            Assert.Contains("PlaySession : changing state InProgress => GameOver", output);
            Assert.Contains("TitleText: GAME OVER\nReasonText: The whole crew is dead.", output);
        }
    }
}
