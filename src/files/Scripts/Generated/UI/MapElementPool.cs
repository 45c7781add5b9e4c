/*
 * Keeps a fixed pool of map markers in step with the tracked actors and level objectives. While
 * enabled it is registered as an observer. On each relevant event it filters the full list,
 * assigns the items to marker elements in order and clears the leftover elements with a null
 * target. The pool size is set by the children under the two parent objects, and items beyond that
 * count get no marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class MapElementPool : ExtendedBehavior, IObserver<CollectionEventArgs<ActorController>>, IObserver<CollectionEventArgs<LevelObjective>>, IObserver<LevelObjectiveEventArgs>
    {
        public GameObject ActorElementsParent;
        public GameObject ObjectiveElementsParent;

        ActorMapElement[] _actorElements;
        LevelObjectiveMapElement[] _objectiveElements;

        /// <summary>
        /// Cached lookup of marker children, inactive ones included; an empty result is looked up
        /// again on the next access, while a non-empty one is kept.
        /// </summary>
        public ActorMapElement[] ActorElements
        {
            get
            {
                if (_actorElements == null || _actorElements.Length == 0)
                {
                    _actorElements = ActorElementsParent.GetComponentsInChildren<ActorMapElement>(true);
                }
                return _actorElements;
            }
        }
        public LevelObjectiveMapElement[] ObjectiveElements
        {
            get
            {
                if (_objectiveElements == null || _objectiveElements.Length == 0)
                {
                    _objectiveElements = ObjectiveElementsParent.GetComponentsInChildren<LevelObjectiveMapElement>(true);
                }
                return _objectiveElements;
            }
        }

        /// <summary>
        /// Only NPC actors get markers. With five actors, three of them NPCs, and four elements,
        /// elements 0 to 2 target the NPCs and element 3 is cleared.
        /// </summary>
        public void UpdateActorElements(ActorController[] tasks)
        {
            // FILTER TASKS
            List<ActorController> filteredTasks = new List<ActorController>();
            for (int i = 0; i < tasks.Length; i++)
            {
                if (tasks[i].IsNPC)
                {
                    filteredTasks.Add(tasks[i]);
                }
            }

            int taskElemIndex = 0;

            // UPDATE TASKS
            for (int i = 0; i < ActorElements.Length; i++)
            {
                if (filteredTasks.Count > i)
                {
                    ActorElements[taskElemIndex].SetTarget(filteredTasks[i]);
                    taskElemIndex++;
                }
                else
                {
                    ActorElements[i].SetTarget(null);
                    taskElemIndex++;
                }
            }
        }

        /// <summary>
        /// An objective is shown only when it is Available and has a non-null Location with
        /// ShowOnMap set. Repeats of the same objective are dropped by the Contains check, which
        /// scans the list for each item.
        /// </summary>
        public void UpdateLevelObjectiveElements(LevelObjective[] objectives)
        {
            // FILTER 
            List<LevelObjective> filtered = new List<LevelObjective>();
            for (int i = 0; i < objectives.Length; i++)
            {
                if (objectives[i].State == LevelObjectiveState.Available)
                {
                    LevelObjective obj = objectives[i];

                    if (obj.Location != null && obj.Location.ShowOnMap && !filtered.Contains(obj))
                    {
                        filtered.Add(obj);
                    }
                }
            }

            int elemndex = 0;

            // UPDATE 
            for (int i = 0; i < ObjectiveElements.Length; i++)
            {
                if (filtered.Count > i)
                {
                    ObjectiveElements[elemndex].SetTarget(filtered[i]);
                    elemndex++;
                }

                else
                {
                    ObjectiveElements[i].SetTarget(null);
                    elemndex++;
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The casts choose which of the three observer interfaces each Attach registers;
            // OnDisable detaches the same three so a disabled pool gets no events.
            MendelTools.LevelObjectiveSystem.Attach((IObserver<LevelObjectiveEventArgs>)this);
            MendelTools.LevelObjectiveSystem.Attach((IObserver<CollectionEventArgs<LevelObjective>>)this);
            MendelTools.ActorTracker.Attach((IObserver<CollectionEventArgs<ActorController>>)this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.LevelObjectiveSystem.Detach((IObserver<LevelObjectiveEventArgs>)this);
            MendelTools.LevelObjectiveSystem.Detach((IObserver<CollectionEventArgs<LevelObjective>>)this);
            MendelTools.ActorTracker.Detach((IObserver<CollectionEventArgs<ActorController>>)this);
        }

        public override void Initialize()
        {
            base.Initialize();

            Initialized = true;
        }

        public void HandleEvent(object sender, CollectionEventArgs<ActorController> args)
        {
            // Actor events that arrive while the application is quitting are dropped.
            if (ApplicationQuitting)
                return;

            switch (args.Event)
            {
                case CollectionEventArgs<ActorController>.EventType.Initialized:
                case CollectionEventArgs<ActorController>.EventType.CollectionChanged:
                    UpdateActorElements(args.Items);
                    break;
            }
        }

        /// <summary>
        /// Every objective event rebuilds the markers from the system's full objective list rather
        /// than from the event data.
        /// </summary>
        public void HandleEvent(object sender, LevelObjectiveEventArgs args)
        {
            switch (args.Event)
            {
                case LevelObjectiveEventArgs.EventType.Attach:
                case LevelObjectiveEventArgs.EventType.StateChanged:
                case LevelObjectiveEventArgs.EventType.SaveDataApply:
                    UpdateLevelObjectiveElements(MendelTools.LevelObjectiveSystem.Objectives.ToArray());
                    break;
            }
        }

        public void HandleEvent(object sender, CollectionEventArgs<LevelObjective> args)
        {
            switch (args.Event)
            {
                case CollectionEventArgs<LevelObjective>.EventType.CollectionChanged:
                case CollectionEventArgs<LevelObjective>.EventType.Initialized:
                    LevelObjective[] objectives = MendelTools.LevelObjectiveSystem.Objectives.ToArray();
                    UpdateLevelObjectiveElements(objectives);
                    break;
            }
        }

        /// <summary>
        /// Returns 1 when there is no map game view.
        /// </summary>
        public float Zoom
        {
            get
            {
                if (MendelTools.GameViewController.MapGameView != null)
                {
                    return MendelTools.GameViewController.MapGameView.Zoom;
                }
                return 1f;
            }
        }
    }
}
