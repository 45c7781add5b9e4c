/*
 * Tracks one level objective's state and keeps its ObjectiveActive object visible only while the
 * objective is available, or failed when DisableOnFail is off. State changes reach attached
 * observers through a multicast handler: an ExitState event carrying the old state, then a
 * StateChanged event carrying the new one. On enable, the objective initializes to StartState and
 * registers with LevelObjectiveSystem, but only once that system is initialized. Saved data is
 * applied without the state events and followed by a single SaveDataApply event. An editor
 * validation pass checks how the objective is configured against the other objects in the scene.
 */
using UnityEngine;
using Articy.Pelvebex;
using TalvaTix.SaveData;
using static MendelTools;
using System;
using System.Reflection;

namespace TalvaTix
{
    public class LevelObjective : ExtendedBehavior, ISubject<LevelObjectiveEventArgs>, IValidatable
    {
        /// <summary>
        /// Applied by Initialize and again by OnReset, so a reset always returns to this value.
        /// </summary>
        public LevelObjectiveState StartState;
        public bool Optional;

        [Tooltip("This object will be deactivated/activated depending on whether the objective is availabe or not")]
        public GameObject ObjectiveActive;

        [Tooltip("Optional task for the NPC to do once he/she arrives to level objective location")]
        public BaseTask ObjectiveTask;

        [Tooltip("ActorDetectorListener or ActorsInsideListener for this objective")]
        public NPCAreaRequirement NPCArea;

        [Tooltip("Optional Location containing pathway / singposts to it's location. Note required if among the objectives NPC's must do")]
        public MapLocation Location;

        /// <summary>
        /// Multicast delegate holding every attached IObserver's HandleEvent; null until the first
        /// Attach.
        /// </summary>
        private EventHandler<LevelObjectiveEventArgs> handler;

        public LevelObjectiveState State { get; private set; }

        public bool Highlighted { get; private set; }

        /// <summary>
        /// When false, a Failed objective keeps ObjectiveActive shown, just as an Available one
        /// does.
        /// </summary>
        public bool DisableOnFail = true;

        protected override void OnEnable()
        {
            base.OnEnable();
            //If system is not initialized because of scene order issues, don't register just yet.
            if (LevelObjectiveSystem.Initialized)
            {
                // Initialize runs before registration, so the system already sees State equal to
                // StartState when the objective is added.
                Initialize();
                LevelObjectiveSystem.RegisterObjective(this, true);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Deregistration mirrors the OnEnable guard and only happens while the system is
            // initialized.
            if (LevelObjectiveSystem.Initialized)
                LevelObjectiveSystem.DeregisterObjective(this, true);
        }

        public override void Initialize()
        {
            // notify defaults to true, so observers that are already attached receive ExitState
            // and StateChanged events for the start state. The initialization observers are told
            // only after Initialized is set.
            ChangeState(StartState);
            Initialized = true;
            if (initializationHandler != null)
                initializationHandler(this, InitializationEventArgs.Initialized());
        }

        [ContextMenu("test set completed")]
        private void TestSetCompleted()
        {
            ChangeState(LevelObjectiveState.Completed);
        }

        public void ChangeState(LevelObjectiveState newState, bool notify = true)
        {
            // No check for an unchanged state: setting the same state again hides or shows the
            // object and sends both events again.
            LevelObjectiveState previous = State;
            State = newState;
            // Example: Completed hides ObjectiveActive. Failed hides it while DisableOnFail is
            // true and shows it when DisableOnFail is false. Available always shows it.
            if (State == LevelObjectiveState.Available || (State == LevelObjectiveState.Failed && !DisableOnFail))
            {
                SetObjectiveActive(true);
            }
            else
            {
                SetObjectiveActive(false);
            }

            Debug.Log(LogText.Gameplay(name + " : objective was set " + newState));
            // ExitState goes first and carries the previous state in ObjectiveState; StateChanged
            // follows with the new one. Passing notify as false suppresses both events.
            if (handler != null && notify)
            {
                handler(this, LevelObjectiveEventArgs.ExitState(this, previous));
                handler(this, LevelObjectiveEventArgs.StateChanged(this, State));
            }
        }

        /// <summary>
        /// Calls each subscriber separately, so an exception in one is logged and the remaining
        /// subscribers are still called.
        /// </summary>
        private void SendSafeEvent(LevelObjectiveEventArgs args)
        {
            foreach (EventHandler<LevelObjectiveEventArgs> evHandler in handler.GetInvocationList())
            {
                try
                {
                    evHandler.Invoke(this, args);
                }
                catch (Exception ex)
                {
                    Debug.LogError(LogText.SystemError(GetType().Name + " : Event resulted in exception. " + ex.Message));
                }
            }
        }

        /// <summary>
        /// The event is sent even if the value did not change. Its args carry the objective state
        /// rather than the highlight flag, so observers read Highlighted from the objective itself.
        /// </summary>
        public void SetHighlight(bool value)
        {
            Highlighted = value;
            if (handler != null)
            {
                handler(this, LevelObjectiveEventArgs.HighlightChanged(this, State));
            }
        }

        private void SetObjectiveActive(bool value)
        {
            if (value)
            {
                if (ObjectiveActive != null)
                {
                    ObjectiveActive.SetActive(true);
                }
            }
            else
            {
                if (ObjectiveActive != null)
                {
                    ObjectiveActive.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Calls SetAlive on every IAliveState in ObjectiveActive and its children.
        /// GetComponentsInChildren is called without includeInactive here, so components on
        /// inactive children are skipped.
        /// </summary>
        private void SetObjectiveAlive(bool value)
        {
            if (value)
            {
                if (ObjectiveActive != null)
                {
                    IAliveState[] statechanger = ObjectiveActive.GetComponentsInChildren<IAliveState>();
                    for (int i = 0; i < statechanger.Length; i++)
                    {
                        statechanger[i].SetAlive(true);
                    }
                }
            }
            else if (ObjectiveActive != null)
            {
                IAliveState[] statechanger = ObjectiveActive.GetComponentsInChildren<IAliveState>();
                for (int i = 0; i < statechanger.Length; i++)
                {
                    statechanger[i].SetAlive(false);
                }
            }
        }

        /// <summary>
        /// The state is applied silently first, so observers receive only SaveDataApply for a load,
        /// which lets them tell a loaded state apart from a live state change.
        /// </summary>
        public virtual void ApplySavedData(LevelObjectiveData data)
        {
            ChangeState(data.State, false);
            if(handler != null)
            {
                handler(this, LevelObjectiveEventArgs.SaveDataApply(this, State));
            }
        }

        public void OnReset()
        {
            // The change is notified as usual. The true argument below also re-arms Triggerables
            // on inactive children.
            ChangeState(StartState);
            Triggerable[] triggers = GetComponentsInChildren<Triggerable>(true);
            for (int i = 0; i < triggers.Length; i++)
            {
                triggers[i].RestoreTrigger();
            }
        }

        public void Attach(IObserver<LevelObjectiveEventArgs> observer)
        {
            // Removing before adding keeps an observer subscribed once, even if Attach is called
            // for it repeatedly. The observer then gets an immediate Attach event, which has no
            // objective or state set.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            observer.HandleEvent(this, LevelObjectiveEventArgs.Attach());
        }

        System.EventHandler<InitializationEventArgs> initializationHandler;

        public void Attach(IObserver<InitializationEventArgs> observer)
        {
            initializationHandler -= observer.HandleEvent;
            initializationHandler += observer.HandleEvent;
            // An observer that attaches after initialization is told Initialized right away; one
            // that attaches earlier gets Attach now and Initialized later from Initialize.
            observer.HandleEvent(this, Initialized ? InitializationEventArgs.Initialized() : InitializationEventArgs.Attach());
        }

        public void Detach(IObserver<LevelObjectiveEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        /// <summary>
        /// Reports configuration problems as validator issues. Each check is independent, so a
        /// single objective can report several issues.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if(!Application.isPlaying && StartState == LevelObjectiveState.Completed)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Objective has StartState set to completed");
            }

            if (ObjectiveTask != null && NPCArea != null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Having both ObjectiveTask and NPCArea is not supported.", this);
            }

            // A required objective that is active in the hierarchy needs at least one
            // SetLevelObjectiveAction in the scene that targets it with the Completed state. The
            // scan stops at the first match.
            if(!Optional && enabled && gameObject.activeInHierarchy)
            {
                bool objectiveMustBeCompleted = false;
                SetLevelObjectiveAction[] actions = FindObjectsOfType<SetLevelObjectiveAction>();
                for (int i = 0; i < actions.Length; i++)
                {
                    if (actions[i].TargetObjective == this && actions[i].SetState == LevelObjectiveState.Completed)
                    {
                        objectiveMustBeCompleted = true;
                        break;
                    }
                }
                if (!objectiveMustBeCompleted)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue("Objective is set not-optional, but yet there are no action in scene to set the objective complete.", this);
                }
            }

            ActorController[] controllers = FindObjectsOfType<ActorController>();
            bool objectiveIsIncludedInAI = false;
            for (int i = 0; i < controllers.Length; i++)
            {
                for (int c = 0; c < controllers[i].Objectives.Length; c++)
                {
                    if (controllers[i].Objectives[c] == this)
                    {
                        objectiveIsIncludedInAI = true;
                        break;
                    }
                }

                if (objectiveIsIncludedInAI)
                    break;
            }

            if (Location != null && ObjectiveTask != null)
            {
                // Example: a task 12.5 m from Location's target position exceeds the 10 m limit
                // and reports an issue on the task object, with the distance in the message.
                float dist = Vector3.Distance(Location.TargetPosition, ObjectiveTask.transform.position);
                if(dist > 10.0f)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue("ObjectiveTask is " + dist + "m off the Location target position, this may cause very odd npc behavior.", ObjectiveTask);
                }
            }

            if (!Application.isPlaying)
            {
                if (ObjectiveActive != null && !ObjectiveActive.activeInHierarchy)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue("ObjectiveActive gameobject is set inactive during playmode, this is not supported.", this);
                }
            }

            // Location is required whenever a task is set, whatever the distance check above
            // found.
            if (Location == null && ObjectiveTask != null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing location, it's required for NPC's to know where the task is and to display objective marker on the map", this);
            }
        }
    }

    /// <summary>
    /// Immutable event payload built only through the static factories below. Each factory sets
    /// Event, and all but Attach also set Objective and ObjectiveState.
    /// </summary>
    public class LevelObjectiveEventArgs : EventArgs
    {
        public enum EventType
        {
            Attach,
            StateChanged,
            ExitState,
            SaveDataApply,
            HighlightChanged
        }

        public EventType Event { get; private set; }

        public LevelObjective Objective { get; private set; }

        public LevelObjectiveState ObjectiveState { get; private set; }
        public LevelObjectiveState PreviousState { get; private set; }

        public static LevelObjectiveEventArgs Attach()
        {
            LevelObjectiveEventArgs args = new LevelObjectiveEventArgs();
            args.Event = EventType.Attach;
            return args;
        }

        public static LevelObjectiveEventArgs SaveDataApply(LevelObjective objective, LevelObjectiveState state)
        {
            LevelObjectiveEventArgs args = new LevelObjectiveEventArgs();
            args.Event = EventType.SaveDataApply;
            args.Objective = objective;
            args.ObjectiveState = state;
            return args;
        }

        public static LevelObjectiveEventArgs StateChanged(LevelObjective objective, LevelObjectiveState state)
        {
            LevelObjectiveEventArgs args = new LevelObjectiveEventArgs();
            args.Event = EventType.StateChanged;
            args.Objective = objective;
            args.ObjectiveState = state;
            return args;
        }

        public static LevelObjectiveEventArgs ExitState(LevelObjective objective, LevelObjectiveState state)
        {
            LevelObjectiveEventArgs args = new LevelObjectiveEventArgs();
            args.Event = EventType.ExitState;
            args.Objective = objective;
            args.ObjectiveState = state;
            return args;
        }

        public static LevelObjectiveEventArgs HighlightChanged(LevelObjective objective, LevelObjectiveState state)
        {
            LevelObjectiveEventArgs args = new LevelObjectiveEventArgs();
            args.Event = EventType.HighlightChanged;
            args.Objective = objective;
            args.ObjectiveState = state;
            return args;
        }
    }
}
