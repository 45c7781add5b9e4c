/*
 * Checks dialogue, the debug console, cinematics and level completion through long scripts run in
 * debug-enabled data folders. Most checks go through InOrder, which asserts that expected texts
 * appear in sequence. Timing checks read the bracketed timestamps in the log and parse them with
 * the invariant culture. Some tests run the game again with the same folder, to see what a later
 * run finds or removes.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class StoryTests
    {
        /// <summary>
        /// The last wait is 5.5 seconds rather than 8, so the script takes over at 3 + 2 + 2 + 2 +
        /// 5.5 = 14.5 seconds, early enough to catch the intro dialogue from its first line.
        /// </summary>
        const string IntoLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n"
            + "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\n"
            + "tap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 5.5\n";

        /// <summary>
        /// Each search starts just past the end of the previous match, so a text listed twice must
        /// occur twice. An empty list passes, and a text found only earlier in the log counts as
        /// out of order.
        /// </summary>
        static void InOrder(string output, params string[] lines)
        {
            int at = 0;
            foreach (string line in lines)
            {
                int next = output.IndexOf(line, at);
                Assert.True(next >= 0, "missing, or out of order: " + line);
                at = next + line.Length;
            }
        }

        [Fact]
        public void DialoguesShowTheirLinesInTurnTakeTheBranchOfTheVariablesQueueAndBark()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            // The Pumps dialogue is played twice to get its two branches; the nightfall and
            // dialoghistory commands add the time bark and the history; the final load replays the
            // report from the saved checkpoint.
            string output = HostRun.Run(IntoLevel + "show UI_SCENE/Canvas/Subtitles\nwait 8\nconsole dia Dlg_Story_Pumps\nwait 8\n"
                + "console dia Dlg_Story_Pumps\nwait 8\nconsole nightfall 125\nwait 8\nconsole dialoghistory\n"
                + "console nightfall 62\nwait 4\nconsole load\nwait 12", data);

            InOrder(output,
                "SubtitleText: Amanda: Yutani, Thorncroft, get to the Lab.",
                "Playing  [Level 01 intro] : On our way.",
                "End dialogue for Dlg_Level01_Intro",
                "Starting to play dialogue : Dlg_Story_Gas",
                "Playing  [Dlg_Story_Gas] : The gas is vented",
                "Playing  [Dlg_Story_Pumps] : The pumps are off. Starting them now.",
                "Playing  [Dlg_Story_Pumps] : The pumps are already running.",
                "Playing  [Dlg_Story_Bark_Time] : Nightfall is coming.",
                "DialogPlayer History:",
                // A minute before nightfall the first living crew member of the group reports, queued, and a checkpoint saves the queue.
                "CrewReport triggered",
                "[Thorncroft : One minute left. We are holding the corridor.]",
                "Saved GameState for LEVEL_01",
                "Loading checkpoint",
                "Playing  [Dlg_Story_Report_Thorncroft] : One minute left.");
            // The gas dialogue must take only its first branch, and Yutani's report must never
            // play, because the report comes from Thorncroft.
            Assert.DoesNotContain("Playing  [Dlg_Story_Gas] : The gas is still", output);
            Assert.DoesNotContain("Dlg_Story_Report_Yutani", output);
            // The report after the load comes from the saved queue, not from a second trigger.
            Assert.Single(Regex.Matches(output, "CrewReport triggered"));
            // The second line comes when the first one's voice-over (two seconds) is over.
            float first = float.Parse(Regex.Match(output, @"\[DIALOG\]\[([\d.]+)\] :  Playing  \[Level 01 intro\] : Yutani").Groups[1].Value, CultureInfo.InvariantCulture);
            float second = float.Parse(Regex.Match(output, @"\[DIALOG\]\[([\d.]+)\] :  Playing  \[Level 01 intro\] : On our way").Groups[1].Value, CultureInfo.InvariantCulture);
            // InRange is inclusive, so a gap of exactly 2 or exactly 3 seconds still passes.
            Assert.InRange(second - first, 2f, 3f);
        }

        [Fact]
        public void TheDebugConsoleRunsTheTestersCommandsOnlyWhenEnabled()
        {
            // This run has no data folder argument and no enabledebug.txt, so even "console help"
            // must be refused.
            Assert.Contains("Debugs are disabled in this build", HostRun.Run("wait 3\nconsole help"));

            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            const string HeadLight = "pose AmandaOffice/AmandaView/Body/Head/HeadLight\n";
            // HeadLight is posed before and between the two "lights" commands, which records the
            // on, off, on sequence; the unknown command and the unknown dialogue must each be
            // reported without stopping the script.
            string output = HostRun.Run(IntoLevel + "console help\nconsole timescale 2\nconsole nosuchthing\n" + HeadLight + "console lights\n" + HeadLight
                + "console lights\n" + HeadLight + "console detailedaidebug\nwait 5\n"
                + "tap LEVEL_01/Logic/DebugResLowButton\nconsole dsavebig\nconsole freecam\nwait 1\nconsole dia Dlg_NoSuchDialogue\nconsole dx\nwait 1\n"
                + "pose LEVEL_01/Xenomorph", data);
            InOrder(output,
                "DrarenixRuntimeOptimizer.RunOptimizations",
                "PreWarmingAllCameras: DONE",
                "AVAILABLE CONSOLE COMMANDS: ",
                "DebugConsole AddMessage nukesaves",
                "TimeScale set to: 2",
                "No command \"nosuchthing\" found.",
                "HeadLight at (0.00, 1.60, -45.00) turned (0.00, 0.00, 0.00) light on",
                "HeadLight at (0.00, 1.60, -45.00) turned (0.00, 0.00, 0.00) light off",
                "HeadLight at (0.00, 1.60, -45.00) turned (0.00, 0.00, 0.00) light on",
                "detailed debugmode set to: True",
                "Yutani decides ",
                "DrarenixImportantLog:trying to set resolution to 422x237",
                "dsave can be found at: ",
                "adding DirectRenderCameraToRenderTexConvertor to altfreecam",
                "DialogPlayer: Given dialog was null.",
                "Xenomorph should now be disabled and moved off-map.",
                "Xenomorph at (10000.00, 0.00, 0.00)");
            // The level's camera check leaves the console's own camera alone.
            Assert.DoesNotContain("is inactive", output);
            // The actor debug overlay's history of the crew's states goes into the debug save.
            string dsave = Regex.Match(output, "dsave can be found at: (.*)").Groups[1].Value.Trim();
            // The verbatim pattern's \\n matches a literal backslash followed by n, which is how
            // the line breaks inside the state text are escaped in the saved JSON.
            Assert.Matches(@"""state"": ""Thorncroft\\n\w+ [\d.]+\\nState :\w+", File.ReadAllText(dsave));

            // A third run on the same data folder wipes the saves; afterwards the debug save file
            // whose path the second run logged must be gone.
            Assert.Contains("NukeAllSaveData", HostRun.Run("wait 3\nconsole nukesaves\nwait 1", data));
            Assert.False(File.Exists(dsave));
        }

        [Fact]
        public void ACinematicLocksItsViewHoldsTheDialoguesAndATapSkipsIt()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            // The nightfall command leads to the cinematic. The fpsview request comes while the
            // cinematic runs, so it must be refused with the locked-view message before the skip
            // tap.
            string output = HostRun.Run(IntoLevel + "wait 3\nconsole nightfall 17\nwait 8\nconsole fpsview\nwait 1\n"
                + "tap LEVEL_01/Logic/Cinematic/SkipButton\nwait 9", data);

            InOrder(output,
                "CinematicStart triggered",
                "GameViewController : new view Cinematic",
                "CinematicPlayer Cinematic on play",
                "Unable to change view. View has been locked",
                "CinematicEnd triggered",
                "GameViewController : new view AmandaView",
                "Starting to play dialogue : Dlg_Story_AfterCinematic");
            // The skip ends the four second timeline early.
            float start = float.Parse(Regex.Match(output, @"\[([\d.]+)\] : CinematicStart triggered").Groups[1].Value, CultureInfo.InvariantCulture);
            float end = float.Parse(Regex.Match(output, @"\[([\d.]+)\] : CinematicEnd triggered").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(end - start, 1f, 3f);
        }

        [Fact]
        public void CompletingTheLevelPostsTheTimeShowsItsRankAndGoesOn()
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            // The first run completes the level through the console, shares the result and steps
            // through the score screens. The second run starts over on the same profile, completes
            // again and shows the high scores, so both times can be compared.
            string output = HostRun.Run(IntoLevel + "wait 3\nconsole ths\nconsole cl\nwait 8\nshow UI_SCENE/Canvas/LevelComplete\n"
                + "tap UI_SCENE/Canvas/LevelComplete/Score/Debrief/ShareButton\nwait 2\n"
                + "tap UI_SCENE/Canvas/LevelComplete/Score/Debrief/ContinueButton\nwait 4\nshow UI_SCENE/Canvas/LevelComplete/Score/HighScores\n"
                + "tap UI_SCENE/Canvas/LevelComplete/Score/HighScores/ContinueButton\nwait 4\n"
                // Through the results and credits back to the menu, and a faster second run in the same program run.
                + "tap RESULTS_SCENE/Canvas/ContinueButton\nwait 2\ntap CREDITS/Canvas/SkipButton\nwait 4\ntap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\n"
                + "tap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\nshow MAIN_MENU/Canvas/Profile\ntap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 1\n"
                + "tap MAIN_MENU/Canvas/ConfirmDialog/ConfirmButton\nwait 5.5\nconsole cl\nwait 8\nshow UI_SCENE/Canvas/LevelComplete\n"
                + "tap UI_SCENE/Canvas/LevelComplete/Score/Debrief/ContinueButton\nwait 4\nshow UI_SCENE/Canvas/LevelComplete/Score/HighScores", data);
            // This captures the first run's completion time exactly as displayed, so that it can
            // be looked for at rank 2 in the second run's table.
            string first = Regex.Match(output, @"LevelTimeText: (\S+)").Groups[1].Value;

            // The second run's table must show a 00:00. time at rank 1 and the first run's time at
            // rank 2. The dash rows check that the unused places stay empty.
            InOrder(output,
                "PlaySession : changing state InProgress => Completed",
                "Changing Menu view:  => LevelComplete",
                "MendelLeaderBoardHandler.ReportScoreWithGlobalID(level1CompletionTimesNONHC,",
                "MendelLeaderBoardHandler.OnScorePosted success:True",
                "Got player score and it's the one that was posted, success!",
                "TitleText: LEVEL 1 COMPLETE",
                "LevelTimeText: 00:0",
                "LevelRankText: RANK 1",
                "AllCrewAliveText: ALL CREW ALIVE",
                "LevelCompleteSocialStuffHandler I completed level LEVEL_01",
                "OnSharingDone CLOSED",
                "Showing Score Menuview",
                "TitleText: BEST TIMES - WHOLE CREW ALIVE",
                "RankText: 1\nNameText: local\nScoreText: 00:0",
                "RankText: -\nNameText: -\nScoreText: -",
                "MendelPlayThroughTracker MoveToNextLevel",
                "LevelNameText: RESULTS",
                "MendelLeaderBoardHandler.ReportScoreWithGlobalID(level1CompletionTimesNONHC,",
                "Got player score and it's the one that was posted, success!",
                "LevelRankText: RANK 1",
                "TitleText: BEST TIMES - WHOLE CREW ALIVE",
                "RankText: 1\nNameText: local\nScoreText: 00:00.",
                "RankText: 2\nNameText: local\nScoreText: " + first,
                "RankText: -\nNameText: -\nScoreText: -");
        }
    }
}
