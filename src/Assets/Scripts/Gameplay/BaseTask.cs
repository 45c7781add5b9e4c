// A job at an objective that a crew member works on until WorkRequired seconds of work are done; observers hear when work starts, stops, progresses and finishes (saved as TaskSavedData).
using System;
using UnityEngine;
using TalvaTix.SaveData;

namespace TalvaTix
{
    public class BaseTask : ExtendedBehavior, ISubject<TaskEventArgs>
    {
        [Tooltip("Seconds of work needed to finish the task")]
        public float WorkRequired = 10f;

        private EventHandler<TaskEventArgs> handler;

        public float Progress { get; private set; }

        /// <summary>
        /// Null while nobody works on the task.
        /// </summary>
        public ActorController CurrenWorker { get; private set; }

        public bool Done
        {
            // With WorkRequired 0 the task is done from the start.
            get { return Progress >= WorkRequired; }
        }

        public bool InProgress
        {
            get { return CurrenWorker != null && !Done; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!ApplicationQuitting)
            {
                // Registers with the objective system on each enable and deregisters on disable.
                LevelObjectiveSystem.RegisterTask(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (!ApplicationQuitting && MendelTools.ContainsTool(MendelTools.GameTools.LevelObjectiveSystem))
            {
                LevelObjectiveSystem.DeregisterTask(this);
            }
        }

        private void Update()
        {
            // Work advances only during an active session and outside nightfall, one scaled second
            // of play per second of work.
            if (InProgress && PlaySession.CurrentState == PlaySessionState.InProgress && !NightFallSystem.NightFallActive)
            {
                ProgressWork(Time.deltaTime);
            }
        }

        public void StartWorking(ActorController worker)
        {
            // A finished task or the same worker does nothing; a different worker replaces the
            // current one without a Stopped event for the previous worker.
            if (Done || CurrenWorker == worker)
            {
                return;
            }
            CurrenWorker = worker;
            Debug.Log(LogText.Gameplay(worker.Character + " started working on " + name));
            Send(TaskEventArgs.Started(worker));
        }

        public void StopWorking(ActorController worker)
        {
            // Only the current worker can stop the work; calls from anyone else are ignored.
            if (CurrenWorker != worker)
            {
                return;
            }
            CurrenWorker = null;
            Debug.Log(LogText.Gameplay(worker.Character + " stopped working on " + name));
            Send(TaskEventArgs.Stopped(worker));
        }

        public void ProgressWork(float amount)
        {
            if (Done)
            {
                return;
            }
            // Clamped at WorkRequired: 9.99 plus 0.02 with 10 required gives 10; Progressed is
            // sent before Finished.
            Progress = Mathf.Min(Progress + amount, WorkRequired);
            Send(TaskEventArgs.Progressed(CurrenWorker));
            if (Done)
            {
                // The worker is kept in a local so the log and the Finished event name the same
                // worker as the StopWorking call that follows.
                ActorController worker = CurrenWorker;
                Debug.Log(LogText.Gameplay(name + " finished" + (worker != null ? " by " + worker.Character : "")));
                Send(TaskEventArgs.Finished(worker));
                if (worker != null)
                {
                    worker.StopWorking();
                }
            }
        }

        /// <summary>
        /// Stops the worker first, then zeroes progress and tells observers with a Reset event.
        /// </summary>
        public void OnReset()
        {
            if (CurrenWorker != null)
            {
                CurrenWorker.StopWorking();
            }
            Progress = 0f;
            Send(TaskEventArgs.Reset());
        }

        public void ApplySavedData(TaskSavedData data)
        {
            if (CurrenWorker != null)
            {
                CurrenWorker.StopWorking();
            }
            // Saved progress is applied without sending any event.
            Progress = data.Progress;
        }

        private void Send(TaskEventArgs args)
        {
            if (handler != null)
            {
                // Observers are called synchronously, in the order they were attached.
                handler(this, args);
            }
        }

        public void Attach(IObserver<TaskEventArgs> observer)
        {
            // Removing before adding keeps one subscription per observer even if Attach is called
            // twice; only the new observer receives the Attach event.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, TaskEventArgs.Attach());
        }

        public void Detach(IObserver<TaskEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }
    }
}
