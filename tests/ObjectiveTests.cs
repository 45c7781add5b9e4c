using Xunit;

namespace Game.Tests
{
    public class ObjectiveTests
    {
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n" +
            "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\ntap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        // The map shows the objective; powering the terminal opens and highlights the terminal objective; the crew reaching
        // the Lab completes the first objective and puts them on the terminal's task; switching the terminal off kills its worker (the
        // death is recorded), the other crew member takes the task over and works it to the end; with both objectives done the level completes.
        [Fact]
        public void TheCrewCompletesTheObjectivesAndTheLevel()
        {
            // The same tap switches the terminal on, and 32 seconds later off again.
            string power = "tap LEVEL_01/Rooms/Lab/Location_Terminal/TerminalPower\n";
            // 32 seconds lets the crew reach the Lab and start the task. The last 38 give the
            // second crew member time to finish it and the level to complete.
            string output = HostRun.Run(EnterLevel + "tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\nshow LEVEL_01/MapElements\n" + power
                + "wait 32\n" + power + "wait 38");

            Assert.Contains("Name: Objective_ReachLab", output);
            Assert.Contains("Objective_Terminal objective set to Available", output);
            Assert.Contains("TerminalHighlighted triggered", output);
            Assert.Contains("CrewInLab triggered", output);
            Assert.Contains("Yutani SetState Waiting -> OnTask", output);
            Assert.Contains("Yutani started working on Task_Terminal", output);
            Assert.Contains("TerminalShock triggered", output);
            Assert.Contains("Yutani Died!!", output);
            // Yutani's death is recorded with three crew still alive.
            Assert.Contains("Setting the GENERAL.ONLY_ONE_ALIVE to false  alive = 3", output);
            // The two crew members absent from the level (alive, died on no level) don't count as deaths on a level.
            Assert.DoesNotContain("MULTIPLE_DIED_ON to level 0", output);
            Assert.Contains("Task_Terminal finished by Thorncroft", output);
            Assert.Contains("TerminalWorked triggered by Thorncroft", output);
            Assert.Contains("AllObjectivesDone triggered", output);
            // The level completes only once both objectives are done.
            Assert.Contains("PlaySession : changing state InProgress => Completed", output);
        }
    }
}
