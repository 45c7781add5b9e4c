using Xunit;

namespace Game.Tests
{
    public class XenoTests
    {
        [Fact]
        public void SentToTheQuartersTheXenoKillsACrewMemberAndTravelsThroughTheDucts()
        {
            string output = HostRun.Run("wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
                + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
                + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 90");

            Assert.Contains("XenoToQuarters triggered", output);
            Assert.Contains("set hibernation location: (-26.00, 0.00, 4.00)", output);
            Assert.Contains("Alien chase state change from: NotChasing to ChasingVisual", output);
            Assert.Contains("Xeno caught", output);
            Assert.Contains(" Died!!", output);
            Assert.Contains("Gameover check npc alive: 1", output);
            Assert.Contains("Xeno switched areas", output);
        }
    }
}
