using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CrewTests
    {
        /// <summary>
        /// Prefix shared by every test: accept the privacy policy, start a new game on profile 1,
        /// wait for the level, then send the console command detailedaidebug. Only then do the
        /// test's own commands run.
        /// </summary>
        const string EnterLevel = "wait 3\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptPolicyToggle\ntap UI_SCENE/Canvas/PrivacyPolicy/AcceptButton\nwait 2\n" +
            "tap MAIN_MENU/Canvas/MainMenu/NewGameButton\nwait 2\ntap MAIN_MENU/Canvas/SelectProfile/Profile1Button\nwait 2\ntap MAIN_MENU/Canvas/Profile/NewGameButton\nwait 8\n" +
            "console detailedaidebug\n";

        /// <summary>
        /// Each run gets a new data folder, so nothing one test saves reaches another.
        /// enabledebug.txt is written empty, so only its presence can count.
        /// </summary>
        static string Run(string commands)
        {
            string data = HostRun.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "enabledebug.txt"), "");
            return HostRun.Run(EnterLevel + commands, data);
        }

        /// <summary>
        /// Returns text from the first `from` (included) up to the next `to` after it (excluded). A
        /// missing marker throws ArgumentOutOfRangeException, so the test fails with an exception
        /// rather than an assertion.
        /// </summary>
        static string Between(string text, string from, string to)
        {
            int start = text.IndexOf(from);
            return text.Substring(start, text.IndexOf(to, start) - start);
        }

        // The crew walk to their task's place, then stay put; a drawn route is followed (MoveToNavArea), held at a closed
        // door until it opens; seeing the Xeno, Yutani runs for a locker, stays in while the Xeno is away (drawn to a lure in the
        // Corridor), and comes out once the thought to hide is not renewed. The printed decisions say which action ran and why.
        [Fact]
        public void TheCrewsAIGoesToItsTaskFollowsARouteWaitsAtAClosedDoorAndHidesWhileTheXenoIsNear()
        {
            // This door is tapped twice. After the first tap it must be closed for the
            // blocked-path checks; the second tap must open it, logging "Door_Lab : door Open".
            string door = "tap LEVEL_01/createdPoweredDoorsRoot/Door_Lab\n";
            string output = Run("wait 30\ntap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\n" + door + "wait 1\n" +
                "drag LEVEL_01/Crew/Yutani LEVEL_01/NavNodes/Node_LabDoor LEVEL_01/NavNodes/Node_Corridor LEVEL_01/NavNodes/Node_Storage\nwait 8\n" +
                door + "wait 27\npose LEVEL_01/Xenomorph\nwait 38");

            Assert.Contains("Yutani decides ScanForPath (state Waiting, danger 0.00, hide command False, route 0, task Location", output);
            Assert.Contains("CrewInLab triggered", output);
            // Window from the trigger to the door opening. In it Thorncroft must make no decision
            // and Yutani must not reach a waypoint.
            string idle = Between(output, "CrewInLab triggered", "Door_Lab : door Open");
            Assert.DoesNotContain("Thorncroft decides", idle);
            Assert.Contains("Yutani got a route of 3 points", idle);
            Assert.Contains("Yutani decides MoveToNavArea (state Waiting, danger 0.00, hide command False, route 3, task ", idle);
            // More than 10 blocked reports show Yutani kept waiting at the door over many updates,
            // not a single frame.
            Assert.True(Regex.Matches(idle, "MoveToNavArea - Yutani PATH BLOCKED").Count > 10);
            Assert.DoesNotContain("Yutani within 0.25m of waypoint", idle);
            string after = output.Substring(output.IndexOf("Door_Lab : door Open"));
            Assert.Contains("MoveToNavArea Yutani within 0.25m of waypoint. Deleting.", after);
            Assert.Contains("Yutani decides RunAndHide (state Waiting, danger 9.00", after);
            Assert.Contains("Yutani SetState Waiting -> TryingToHide", after);
            // The two spaces belong to the log line: the previous target prints as empty.
            Assert.Contains("Yutani target mountable changed from  to Locker_Corridor", after);
            Assert.Contains("Xenomorph decides AlienGoToCookie", after);
            // Window while Yutani is inside the locker.
            string hidden = Between(after, "Yutani SetState TryingToHide -> Hiding", "Yutani SetState Hiding -> Waiting");
            // Takes x and z from the first Xenomorph position in the window and skips y. With no
            // match the groups are empty and float.Parse throws.
            Match xeno = Regex.Match(hidden, @"Xenomorph at \((-?[\d.]+), [-\d.]+, (-?[\d.]+)\)");
            // Invariant culture because the log writes '.' decimals.
            float x = float.Parse(xeno.Groups[1].Value, CultureInfo.InvariantCulture) - 38f;
            float z = float.Parse(xeno.Groups[2].Value, CultureInfo.InvariantCulture) - 6f;
            // The Xeno must be more than 20 m from (38, 6) in the ground plane. For example, the
            // Xeno at (60, 0, 20) gives dx 22 and dz 14, about 26 m.
            Assert.True(Math.Sqrt(x * x + z * z) > 20f);
            Assert.Matches(@"Yutani WantsToHideThought \d+END:NotRenewed", hidden);
            Assert.Contains("AI leaving shelter", hidden);
        }

        // A tap on a crew member on the map selects them (their PDT slot shows the commands); the slot's Hide sends them
        // into the nearest free locker, a second Hide brings them out.
        [Fact]
        public void ATappedCrewMemberIsSelectedAndTheSlotsHideCommandHidesThemAndBringsThemOut()
        {
            // The same button both starts and ends hiding. The 15 s wait lets Yutani reach the
            // locker before the second tap.
            string hide = "tap UI_SCENE/Canvas/MapMenu/Crew/Slots/Slot1/Selected/HideButton\n";
            string output = Run("tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\ntap LEVEL_01/Crew/Yutani\nwait 1\nshow UI_SCENE/Canvas/MapMenu/Crew\n" +
                hide + "wait 15\n" + hide + "wait 4");

            Assert.Contains("touched Yutani", output);
            // Carriage returns are stripped so the '\n'-joined expectation also matches Windows
            // line endings. Slot 1 shows Yutani and Thorncroft follows.
            Assert.Contains("NameText: YUTANI\nStopGoText: STOP\nRunText: HURRY UP\nHideText: HIDE\nNameText: THORNCROFT", output.Replace("\r", ""));
            Assert.Contains("Yutani : HideCommandFromPCActive => True", output);
            Assert.Contains("Yutani decides RunAndHide (state Waiting, danger 0.00, hide command True", output);
            Assert.Contains("Yutani target mountable changed from  to Locker_Quarters", output);
            Assert.Contains("Yutani SetState TryingToHide -> Hiding", output);
            Assert.Contains("Yutani : HideCommandFromPCActive => False", output);
            Assert.Contains("Yutani SetState Hiding -> Waiting", output);
        }

        // Level events command the crew. Thorncroft's Stop fires an NPCEventsListener whose actions make him unselectable
        // (a tap then selects nobody), teleport him into the Storage and take Yutani's hide command; seeing the Xeno there, his
        // heart races (NPCHeartRateListener).
        [Fact]
        public void LevelEventsMakeACrewMemberUnselectableMoveHimAndHearHisHeartRace()
        {
            string output = Run("tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\ntap LEVEL_01/Crew/Thorncroft\nwait 1\n" +
                "tap UI_SCENE/Canvas/MapMenu/Crew/Slots/Slot2/Selected/StopGoButton\nwait 1\n" +
                "tap LEVEL_01/Crew/Thorncroft\nwait 1\nshow UI_SCENE/Canvas/MapMenu/Crew\ntap LEVEL_01/Crew/Yutani\nwait 1\n" +
                "show UI_SCENE/Canvas/MapMenu/Crew\ntap UI_SCENE/Canvas/MapMenu/Crew/Slots/Slot1/Selected/HideButton\nwait 5").Replace("\r", "");

            Assert.Contains("ThorncroftStopped triggered", output);
            Assert.Contains("Thorncroft was set unavailable", output);
            Assert.Contains("Teleported Thorncroft to point (8.00, 0.00, 22.00)", output);
            // Window between the teleport and the tap on Yutani. Thorncroft is touched there, but
            // no slot must show him or his Stop/Go command, so nobody is selected.
            string tapped = Between(output, "Teleported Thorncroft", "touched Yutani");
            Assert.Contains("touched Thorncroft", tapped);
            Assert.Contains("NameText: YUTANI\n", tapped);
            Assert.DoesNotContain("NameText: THORNCROFT", tapped);
            Assert.DoesNotContain("StopGoText", tapped);
            string after = output.Substring(output.IndexOf("touched Yutani"));
            Assert.Contains("NameText: YUTANI\nStopGoText: STOP", after);
            // Yutani's Hide is tapped after the event, so the command must never turn on.
            Assert.DoesNotContain("HideCommandFromPCActive => True", after);
            Assert.Contains("Thorncroft decides RunAndHide (state Waiting, danger 9.00", output);
            Assert.Contains("CrewHeartsRacing triggered", output);
        }

        // Thorncroft, moved into the Storage, and Yutani, meeting the Xeno in the Corridor, each hide on their own; a running
        // motion tracker then sends the Xeno to hide far away, and each comes out some ten seconds after getting in.
        [Fact]
        public void TwoCrewMembersHidingOnTheirOwnEachComeOutOnceTheXenoIsAway()
        {
            string output = Run("tap LEVEL_01/AmandaOffice/PortableMonitor\nwait 1\ntap LEVEL_01/Crew/Thorncroft\nwait 1\n" +
                "tap UI_SCENE/Canvas/MapMenu/Crew/Slots/Slot2/Selected/StopGoButton\nwait 10\ntap LEVEL_01/createdMTZRoot/MotionTracker_Lab\nwait 30");

            Assert.Contains("Thorncroft new WantsToHideThought fromcommand:False", output);
            Assert.Contains("Yutani new WantsToHideThought fromcommand:False", output);
            // IndexOf gives -1 for a missing line. Min() > 0 therefore needs both crew to have
            // hidden, and left.Min() > hidden.Max() needs both inside before either leaves. The
            // message prints the indices.
            int[] hidden = { output.IndexOf("Thorncroft SetState TryingToHide -> Hiding"), output.IndexOf("Yutani SetState TryingToHide -> Hiding") };
            int[] left = { output.IndexOf("Thorncroft SetState Hiding -> Waiting"), output.IndexOf("Yutani SetState Hiding -> Waiting") };
            Assert.True(hidden.Min() > 0 && left.Min() > hidden.Max(), string.Join(" ", hidden) + " / " + string.Join(" ", left));
        }
    }
}
