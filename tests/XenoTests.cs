using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class XenoTests
    {
        [Fact]
        public void SentToTheQuartersTheXenoKillsACrewMemberTravelsThroughTheDuctsAndAttacksAmanda()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            string output = HostRun.Run("wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
                + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
                + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 200\nconsole aa\nwait 20", data);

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
        }
    }
}
