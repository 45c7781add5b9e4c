/*
 * Keeps scene-wide lists of LevelObjectives, MapLocations and BaseTasks, and broadcasts changes to
 * each list to its own set of observers. It also relays objective events: each registered
 * objective gets this system attached as an observer, and HandleEvent forwards those events to
 * this system's own LevelObjectiveEventArgs observers. The FindAndInitialize methods rebuild a
 * list from the scene with per-item notifications suppressed, then send a single
 * CollectionChanged. GetAllAvailableObjectives and CheckAllObjectivesCompleted read objective
 * state from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix
{
    public class LevelObjectiveSystem : ExtendedBehavior, ISubject<CollectionEventArgs<LevelObjective>>, ISubject<CollectionEventArgs<MapLocation>>, ISubject<LevelObjectiveEventArgs>, IObserver<LevelObjectiveEventArgs>
    {
		public void HandleEvent(object sender, LevelObjectiveEventArgs args)
		{
			// Attach events are dropped. Every other kind is forwarded unchanged to this system's
			// observers, with this system as the sender.
			switch (args.Event)
			{
				case LevelObjectiveEventArgs.EventType.Attach:
					break;
				default:
                    if (handler != null)
						handler(this, args);
					break;
			}
		}

        #region Members
        /// <summary>
        /// handler relays objective events, while the three collection handlers report adds,
        /// removes and changes to the objective, location and task lists.
        /// </summary>
        private EventHandler<LevelObjectiveEventArgs> handler;
        private EventHandler<CollectionEventArgs<LevelObjective>> objectiveColHandler;
        private EventHandler<CollectionEventArgs<MapLocation>> locationColHandler;
        private EventHandler<CollectionEventArgs<BaseTask>> taskColHandler;
        private List<LevelObjective> _objectives = new List<LevelObjective>();
        private List<MapLocation> _locations = new List<MapLocation>();
        public List<BaseTask> _tasks = new List<BaseTask>();
        #endregion

        public List<LevelObjective> Objectives
        {
            get
            {
                return _objectives;
            }
        }

        public List<MapLocation> Locations
        {
            get
            {
                return _locations;
            }
        }

        public List<BaseTask> Tasks
        {
            get
            {
                return _tasks;
            }
        }

        public void FindAndInitializeLevelObjectives()
        {
            try
            {
                // After the list is cleared, only objectives currently in the scene are
                // registered, each attached to this system without a per-item event.
                Objectives.Clear();
                var levelObjectives = FindObjectsOfType<LevelObjective>();
                for (int i = 0; i < levelObjectives.Length; i++)
                    RegisterObjective(levelObjectives[i], false);

                // Initialization runs only after every objective is registered, so each objective
                // is initialized while the list is already complete.
                for(int i = 0; i < Objectives.Count; i ++)
                    InitializeIfNotInitialized(Objectives[i]);

				if (objectiveColHandler != null)
					objectiveColHandler(this, CollectionEventArgs<LevelObjective>.CollectionChanged(Objectives.ToArray()));
            }
            catch (Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " FindAndInitializeLevelObjectives resulted in an error: " + e.Message));
            }
        }

        public LevelObjective[] GetAllAvailableObjectives()
        {
            // Builds a new array of objectives in the Available state, which is empty when none
            // qualify.
            List<LevelObjective> availableObjectives = new List<LevelObjective>();
            for (int i = 0; i < Objectives.Count; i++)
            {
                if (Objectives[i].State == LevelObjectiveState.Available)
                {
                    availableObjectives.Add(Objectives[i]);
                }
            }
            return availableObjectives.ToArray();
        }

        public bool CheckAllObjectivesCompleted()
        {
            // Optional objectives are ignored. Example: [required Completed, optional Available]
            // returns true, and a list of only optional objectives also returns true. An empty
            // list logs an error and returns false.
            if (Objectives.Count > 0)
            {
                for (int i = 0; i < Objectives.Count; i++)
                {
                    if (!Objectives[i].Optional)
                    {
                        if (Objectives[i].State != LevelObjectiveState.Completed)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            Debug.LogError(LogText.System("CheckAllObjectivesCompleted called but No objectives found! "));

            return false;

        }

		public void RegisterObjective(LevelObjective objective, bool notify = true)
		{
			if (!Objectives.Contains(objective))
			{
				Objectives.Add(objective);
				// Attaching this system routes the objective's events into HandleEvent and on to
				// this system's observers.
				objective.Attach(this);

				if (objectiveColHandler != null && notify)
				{
					objectiveColHandler(this, CollectionEventArgs<LevelObjective>.ItemAdded(objective, Objectives.ToArray()));
					objectiveColHandler(this, CollectionEventArgs<LevelObjective>.CollectionChanged(Objectives.ToArray()));
				}
			}
		}

		public void DeregisterObjective(LevelObjective objective, bool notify = true)
		{
			if (Objectives.Contains(objective))
			{
				Objectives.Remove(objective);
				// Detaching stops the removed objective's events from being relayed.
				objective.Detach(this);
				if (objectiveColHandler != null && notify)
				{
					objectiveColHandler(this, CollectionEventArgs<LevelObjective>.ItemRemoved(objective, Objectives.ToArray()));
					objectiveColHandler(this, CollectionEventArgs<LevelObjective>.CollectionChanged(Objectives.ToArray()));
				}
			}
		}

        #region Subject
        public void Attach(IObserver<LevelObjectiveEventArgs> observer)
        {
            // Removing before adding avoids double subscription. The observer then immediately
            // receives an Attach event.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            observer.HandleEvent(this, LevelObjectiveEventArgs.Attach());
        }

        public void Detach(IObserver<LevelObjectiveEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        public void Attach(IObserver<CollectionEventArgs<LevelObjective>> observer)
        {
            objectiveColHandler -= observer.HandleEvent;
            objectiveColHandler += observer.HandleEvent;

            observer.HandleEvent(this, CollectionEventArgs<LevelObjective>.Attached(Objectives.ToArray()));
        }

        public void Detach(IObserver<CollectionEventArgs<LevelObjective>> observer)
        {
            objectiveColHandler -= observer.HandleEvent;
        }
		#endregion

		public void FindAndInitializeLocations()
		{
			// Unlike the objective scan, this has no try/catch, so an exception here reaches the
			// caller.
			Locations.Clear();
			var allLocations = FindObjectsOfType<MapLocation>();
            for (int i = 0; i < allLocations.Length; i++)
                RegisterLocation(allLocations[i], false);

			if (locationColHandler != null)
				locationColHandler(this, CollectionEventArgs<MapLocation>.CollectionChanged(Locations.ToArray()));
		}

		public void RegisterLocation(MapLocation location, bool notify = true)
		{
			// Duplicates are ignored silently. With notify set, observers get ItemAdded and then
			// CollectionChanged, each with a post-change snapshot.
			if (!Locations.Contains(location))
			{
				Locations.Add(location);
				if (locationColHandler != null && notify)
				{
					locationColHandler(this, CollectionEventArgs<MapLocation>.ItemAdded(location, Locations.ToArray()));
					locationColHandler(this, CollectionEventArgs<MapLocation>.CollectionChanged(Locations.ToArray()));
				}
			}
		}

		public void DeregisterLocation(MapLocation location, bool notify = true)
		{
			if (Locations.Contains(location))
			{
				Locations.Remove(location);
				if (locationColHandler != null && notify)
				{
					locationColHandler(this, CollectionEventArgs<MapLocation>.ItemRemoved(location, Locations.ToArray()));
					locationColHandler(this, CollectionEventArgs<MapLocation>.CollectionChanged(Locations.ToArray()));
				}
			}
		}

		#region Subject
		public void Attach(IObserver<CollectionEventArgs<MapLocation>> observer)
		{
			locationColHandler -= observer.HandleEvent;
			locationColHandler += observer.HandleEvent;

			observer.HandleEvent(this, CollectionEventArgs<MapLocation>.Attached(Locations.ToArray()));
		}

		public void Detach(IObserver<CollectionEventArgs<MapLocation>> observer)
		{
			locationColHandler -= observer.HandleEvent;
		}
		#endregion

		public void RegisterTask(BaseTask task, bool notify = true)
		{
            // Tasks enter the list only through this call, since there is no scene scan for tasks.
            if (!Tasks.Contains(task))
			{
                Tasks.Add(task);

                if (taskColHandler != null && notify)
				{
					taskColHandler(this, CollectionEventArgs<BaseTask>.ItemAdded(task, Tasks.ToArray()));
					taskColHandler(this, CollectionEventArgs<BaseTask>.CollectionChanged(Tasks.ToArray()));
				}
			}
		}

		public void DeregisterTask(BaseTask task, bool notify = true)
		{
            if (Tasks.Contains(task))
			{
                Tasks.Remove(task);

				if (taskColHandler != null && notify)
                {
                    taskColHandler(this, CollectionEventArgs<BaseTask>.ItemRemoved(task, Tasks.ToArray()));
					taskColHandler(this, CollectionEventArgs<BaseTask>.CollectionChanged(Tasks.ToArray()));
				}
			}
		}

		#region Subject
		public void Attach(IObserver<CollectionEventArgs<BaseTask>> observer)
		{
			// Same pattern for task observers: de-duplicated subscription, then an Attached event
			// carrying a snapshot of the task list.
			taskColHandler -= observer.HandleEvent;
			taskColHandler += observer.HandleEvent;

			observer.HandleEvent(this, CollectionEventArgs<BaseTask>.Attached(Tasks.ToArray()));
		}

		public void Detach(IObserver<CollectionEventArgs<BaseTask>> observer)
		{
			taskColHandler -= observer.HandleEvent;
		}
		#endregion
	}

}
