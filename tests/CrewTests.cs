using System.IO;
using Xunit;

namespace Game.Tests
{
    public class CrewTests
    {
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n" +
            "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\ntap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        // Issue 13: the crew's utility AI runs and prints its decisions (which action and on what) in the detailed AI debug mode.
        [Fact]
        public void TheCrewsAIPrintsItsDecisions()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            string output = HostRun.Run(EnterLevel + "console detailedaidebug\nwait 10", data);

            Assert.Contains("detailed debugmode set to: True", output);
            Assert.Contains("Yutani decides ScanForPath (state Waiting, danger 0.00, hide command False, route 0, task Location", output);
            Assert.Contains("Thorncroft decides ScanForPath (state Waiting", output);
            Assert.DoesNotContain("ActorDebugGUI", output);
        }
    }
}
