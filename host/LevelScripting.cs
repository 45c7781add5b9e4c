// LEVEL_01's scripted sequence: at session start a one-shot trigger starts a delay timer and sends a tagged event, whose
// listener (one-shot, so the timer's second send is ignored) makes a panel untouchable; when the timer is done it switches on a
// listened object, whose listener moves a state machine on, and saves; a condition on an unfinished objective stops one trigger;
// a listener with no target is left for the validator to report.
using TalvaTix;
using TalvaTix.Audio;
using TalvaTix.FSM;
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddScriptingParts(Transform logic)
        {
            Transform root = Obj("Scripting", logic, 0f, 0f, 0f).transform;
            MarkedObjectTag tag = ScriptableObject.CreateInstance<MarkedObjectTag>();
            tag.name = "Script_Tag";

            // The state machine: waits 2 s in Wait, then goes to Idle; the switch's listener sends it to Alarm.
            GameObject machine = Obj("Script_FSM", root, 0f, 0f, 0f);
            machine.SetActive(false);
            WaitForSecondsState wait = Obj("Wait", machine.transform, 0f, 0f, 0f).AddComponent<WaitForSecondsState>();
            wait.WaitTime = 2f;
            wait.Settings = new StateSettings { ChangeStateOnFinished = Obj("Idle", machine.transform, 0f, 0f, 0f).AddComponent<BaseState>() };
            BaseState alarm = Obj("Alarm", machine.transform, 0f, 0f, 0f).AddComponent<BaseState>();
            FiniteStateMachine fsm = machine.AddComponent<FiniteStateMachine>();
            fsm.EntryState = wait;
            machine.SetActive(true);

            GameObject lamp = Obj("Script_Switch", root, 0f, 0f, 0f);
            lamp.SetActive(false);
            ListenableGameObject listened = lamp.AddComponent<ListenableGameObject>();
            GameObject onLamp = Obj("Script_SwitchListener", root, 0f, 0f, 0f);
            GameObjectListener lampListener = onLamp.AddComponent<GameObjectListener>();
            lampListener.TargetGameObject = listened;
            lampListener.NotifyTriggerable = Guid(onLamp.AddComponent<Triggerable>());
            ChangeFSMStateAction change = onLamp.AddComponent<ChangeFSMStateAction>();
            change.StateMachine = fsm;
            change.TargetState = alarm;

            GameObject panel = Obj("Script_Panel", root, 0f, 0f, 0f);
            TouchableElement touchable = panel.AddComponent<TouchableElement>();
            panel.AddComponent<MarkedObject>().Tags.Add(tag);

            GameObject onTag = Obj("Script_TagListener", root, 0f, 0f, 0f);
            TaggedEventListener tagListener = onTag.AddComponent<TaggedEventListener>();
            tagListener.RequireTag = tag;
            tagListener.NotifyTriggerable = Guid(onTag.AddComponent<Triggerable>());
            SetInteractableAction untouchable = onTag.AddComponent<SetInteractableAction>();
            untouchable.Target = touchable;
            untouchable.Interactable = false;

            // Runs on the tagged event only once the objective is completed (then its listener runs it).
            GameObject guarded = Obj("Script_Guarded", root, 0f, 0f, 0f);
            TaggedEventListener guardedListener = guarded.AddComponent<TaggedEventListener>();
            guardedListener.RequireTag = tag;
            guardedListener.NotifyTriggerable = Guid(guarded.AddComponent<Triggerable>());
            LevelObjectiveListener done = guarded.AddComponent<LevelObjectiveListener>();
            done.TargetObjective = GameObject.Find("Objectives/Objective_ReachLab").GetComponent<LevelObjective>();
            done.NotifyTriggerable = guardedListener.NotifyTriggerable;
            guarded.AddComponent<MultiLevelObjectiveTriggerableCondition>();
            guarded.AddComponent<DebugLogAction>().Message = "Script_Guarded ran";

            GameObject timerDone = Obj("Script_TimerDone", root, 0f, 0f, 0f);
            DelayTimer timer = Guid(Obj("Script_Timer", root, 0f, 0f, 0f).AddComponent<DelayTimer>());
            timer.Delay = 3f;
            timer.NotifyTriggerable = Guid(timerDone.AddComponent<Triggerable>());
            timerDone.AddComponent<SetGameObjectActiveAction>().TargetObject = lamp;
            timerDone.AddComponent<SendTaggedEventAction>().EventTag = tag;
            timerDone.AddComponent<SaveGameAction>().IsSkipIntroSave = true;

            GameObject start = Obj("Script_Start", root, 0f, 0f, 0f);
            PlaySessionEventsListener started = start.AddComponent<PlaySessionEventsListener>();
            started.NotifyTriggerable = Guid(start.AddComponent<Triggerable>());
            SetDelayTimerAction startTimer = start.AddComponent<SetDelayTimerAction>();
            startTimer.DelayedTrigger = timer;
            start.AddComponent<SendTaggedEventAction>().EventTag = tag;

            // A designer's slip: the listener's target was never set.
            GameObject broken = Obj("Script_Broken", root, 0f, 0f, 0f);
            broken.AddComponent<GameObjectListener>().NotifyTriggerable = broken.AddComponent<Triggerable>();
        }
    }
}
