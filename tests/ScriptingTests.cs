/*
 * Enters LEVEL_01 once and checks the log lines written by the level's scripted objects: triggers,
 * a timer, tag and switch listeners, a guarded condition, a state machine and the validator that
 * reports a broken reference.
 */
using Xunit;

namespace Game.Tests
{
    public class ScriptingTests
    {
        /// <summary>
        /// Reaches the level after 17 seconds of scripted waits; the newline at the end lets "wait
        /// 5" follow as its own command.
        /// </summary>
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n";

        [Fact]
        public void LevelScriptRunsTriggersTimerTaggedEventsStateMachineConditionAndValidator()
        {
            // A fresh folder is used with no enabledebug.txt, because nothing in this script needs
            // the console.
            string output = HostRun.Run(EnterLevel + "wait 5", HostRun.NewDataFolder());

            Assert.Contains("Validator: Missing reference to target gameobject (Script_Broken)", output);
            Assert.Contains("Script_Start triggered", output);
            Assert.Contains("Script_Timer timer started, 3.0s left", output);
            Assert.Contains("Script_TagListener triggered", output);
            Assert.Contains("SettingScript_Panel interactable to False", output);
            Assert.Contains("Script_Guarded not triggered, MultiLevelObjectiveTriggerableCondition does not hold", output);
            Assert.DoesNotContain("Script_Guarded ran", output);
            Assert.Contains("FiniteStateMachine : state change Wait => Idle", output);
            Assert.Contains("Script_Timer timer done", output);
            Assert.Contains("Script_TimerDone triggered", output);
            Assert.Contains("Script_SwitchListener triggered", output);
            Assert.Contains("FiniteStateMachine : state change Idle => Alarm", output);
            Assert.Contains("Script_TagListener already triggered once, ignoring", output);
            // The state machine's first change must be logged before the timer finishes, so a
            // timer that ends too early fails even if every line above is present.
            Assert.True(output.IndexOf("state change Wait => Idle") < output.IndexOf("Script_Timer timer done"));
        }
    }
}
