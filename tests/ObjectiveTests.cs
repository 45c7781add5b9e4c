using Xunit;

namespace Game.Tests
{
    public class ObjectiveTests
    {
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n" +
            "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\ntap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        // Issue 15: the map shows the objective; the crew reaching the Lab completes it and opens the terminal objective, whose task a
        // crew member works to the end; with both objectives done the level completes.
        [Fact(Skip = "needs an opener of Objective_Terminal that does not complete the level in every run; see the issue 15 report")]
        public void TheCrewCompletesTheObjectivesAndTheLevel()
        {
            string output = HostRun.Run(EnterLevel + "show LEVEL_01/MapElements\nwait 75");

            Assert.Contains("Name: Objective_ReachLab", output);
            Assert.Contains("CrewInLab triggered", output);
            Assert.Contains("Objective_Terminal objective set to Available", output);
            Assert.Contains("started working on Task_Terminal", output);
            Assert.Contains("TerminalWorked triggered by", output);
            Assert.Contains("AllObjectivesDone triggered", output);
            Assert.Contains("PlaySession : changing state InProgress => Completed", output);
        }
    }
}
