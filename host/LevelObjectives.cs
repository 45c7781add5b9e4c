// LEVEL_01's goals: the map's objective and crew markers (MapElementPool); a second objective, a terminal task in the Lab, opened and
// highlighted when the player powers the terminal on the map; a crew member in the Lab works it to the end, which completes it; with
// both objectives done the level completes. Switching the terminal off again kills whoever works it (a crew death ActorTracker records).
using System.Collections.Generic;
using TalvaTix;
using TalvaTix.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        // The designer's wiring from a Triggerable to the session (in the editor a scene event calling PlaySession.SetCompleted).
        class CompleteLevelAction : TriggerableAction
        {
            public override void TriggerAction(ActorController triggerer = null)
            {
                base.TriggerAction(triggerer);
                MendelTools.PlaySession.SetCompleted();
            }
        }

        static partial void AddObjectiveParts(Transform logic)
        {
            LevelObjective reachLab = GameObject.Find("Objectives/Objective_ReachLab").GetComponent<LevelObjective>();
            ActorController yutani = GameObject.Find("Crew/Yutani").GetComponent<ActorController>();
            ActorController thorncroft = GameObject.Find("Crew/Thorncroft").GetComponent<ActorController>();

            // The second objective: work the Lab terminal for 40 s.
            MapLocation location = Obj("Location_Terminal", reachLab.Location.transform.parent, 34f, 0f, -4f).AddComponent<MapLocation>();
            location.Pathway = new List<NavigableNode>(reachLab.Location.Pathway);
            Obj("Place_Any", location.transform, 32f, 0f, 2f).AddComponent<NPCPlacement>();
            BaseTask task = Guid(Obj("Task_Terminal", location.transform, 34f, 0f, -4f).AddComponent<BaseTask>());
            task.WorkRequired = 40f;
            LevelObjective terminal = Guid(Obj("Objective_Terminal", reachLab.transform.parent, 34f, 0f, -4f).AddComponent<LevelObjective>());
            terminal.StartState = LevelObjectiveState.Unavailable;
            terminal.Location = location;
            terminal.ObjectiveTask = task;
            terminal.ObjectiveActive = Obj("Marker", terminal.transform, 34f, 0f, -4f);
            yutani.Objectives = thorncroft.Objectives = new[] { reachLab, terminal };

            Transform root = Obj("Objectives", logic, 0f, 0f, 0f).transform;
            // The terminal's power switch in the Lab's corner (clear of the Lab's motion tracker and camera marker): powering it opens and highlights the objective.
            GameObject power = Obj("TerminalPower", location.transform, 38f, 0f, -9f);
            power.layer = TouchElement;
            Box(power, new Vector3(2f, 2f, 2f), false);
            PoweredMachine machine = Guid(power.AddComponent<PoweredMachine>());
            machine.Index = 4;
            GameObject open = Obj("TerminalPowered", root, 0f, 0f, 0f);
            PoweredMachineEventsListener powered = open.AddComponent<PoweredMachineEventsListener>();
            powered.targetMachine = machine;
            powered.NotifyTriggerable = Guid(open.AddComponent<Triggerable>());
            SetLevelObjectiveAction available = open.AddComponent<SetLevelObjectiveAction>();
            available.TargetObjective = terminal;
            available.SetState = LevelObjectiveState.Available;
            SetLevelObjectiveHighlightAction highlight = open.AddComponent<SetLevelObjectiveHighlightAction>();
            highlight.TargetObjective = terminal;
            highlight.Highlight = true;
            GameObject shown = Obj("TerminalHighlighted", root, 0f, 0f, 0f);
            LevelObjectiveListener highlighted = shown.AddComponent<LevelObjectiveListener>();
            highlighted.TargetObjective = terminal;
            highlighted.RequireEvent = LevelObjectiveEventArgs.EventType.HighlightChanged;
            highlighted.RequireState = LevelObjectiveState.Available;
            highlighted.NotifyTriggerable = Guid(shown.AddComponent<Triggerable>());

            GameObject worked = Obj("TerminalWorked", root, 0f, 0f, 0f);
            WorkableTaskListener finished = worked.AddComponent<WorkableTaskListener>();
            finished.workable = task;
            finished.NotifyTriggerable = Guid(worked.AddComponent<Triggerable>());
            SetLevelObjectiveAction complete = worked.AddComponent<SetLevelObjectiveAction>();
            complete.TargetObjective = terminal;
            complete.SetState = LevelObjectiveState.Completed;

            GameObject all = Obj("AllObjectivesDone", root, 0f, 0f, 0f);
            LevelObjectivesCompleteListener done = all.AddComponent<LevelObjectivesCompleteListener>();
            done.RequiredObjectives = new[] { reachLab, terminal };
            done.NotifyTriggerable = Guid(all.AddComponent<Triggerable>());
            all.AddComponent<CompleteLevelAction>();

            // Switching the terminal off while it is worked electrocutes whoever stands at it.
            GameObject shock = Obj("TerminalShock", root, 0f, 0f, 0f);
            PoweredMachineEventsListener cut = shock.AddComponent<PoweredMachineEventsListener>();
            cut.targetMachine = machine;
            cut.RequireEvent = PoweredMachineEventArgs.EventType.PoweredDown;
            cut.NotifyTriggerable = Guid(shock.AddComponent<Triggerable>());
            shock.AddComponent<KillAllInsideActorDetectorAction>().KillArea = Detector(task.gameObject, new Vector3(2f, 4f, 2f));

            // The map's markers: one per available objective at its location and one following each crew member.
            GameObject map = Obj("MapElements", null, 0f, 0f, 0f);
            MapElementPool pool = map.AddComponent<MapElementPool>();
            pool.ObjectiveElementsParent = Obj("Objectives", map.transform, 0f, 0f, 0f);
            pool.ActorElementsParent = Obj("Actors", map.transform, 0f, 0f, 0f);
            for (int i = 0; i < 2; i++)
            {
                GameObject marker = Obj("ObjectiveMarker" + (i + 1), pool.ObjectiveElementsParent.transform, 0f, 0.5f, 0f);
                marker.layer = TouchElement;
                marker.AddComponent<SphereCollider>().radius = 2f;
                marker.AddComponent<LevelObjectiveMapElement>().NameText = Obj("Name", marker.transform, 0f, 0.5f, 0f).AddComponent<Text>();
                GameObject crew = Obj("CrewMarker" + (i + 1), pool.ActorElementsParent.transform, 0f, 0.5f, 0f);
                crew.AddComponent<ActorMapElement>().NameText = Obj("Name", crew.transform, 0f, 0.5f, 0f).AddComponent<Text>();
            }
        }
    }
}
