// Event data published by a workable task (BaseTask): work started, stopped, progressed, finished.
using System;

namespace TalvaTix
{
    /// <summary>
    /// Event and Woker have private setters, so values come from the factories: Started, Stopped,
    /// Progressed and Finished carry the worker, while Attach and Reset leave Woker null.
    /// </summary>
    public class TaskEventArgs : EventArgs
    {
        /// <summary>
        /// Attach is first, so it is also the value of an instance built without a factory.
        /// </summary>
        public enum EventType
        {
            Attach,
            Started,
            Stopped,
            Progressed,
            Finished,
            Reset
        }

        public EventType Event { get; private set; }
        public ActorController Woker { get; private set; }

        public static TaskEventArgs Attach()
        {
            return new TaskEventArgs { Event = EventType.Attach };
        }

        public static TaskEventArgs Started(ActorController worker)
        {
            return new TaskEventArgs { Event = EventType.Started, Woker = worker };
        }

        public static TaskEventArgs Stopped(ActorController worker)
        {
            return new TaskEventArgs { Event = EventType.Stopped, Woker = worker };
        }

        public static TaskEventArgs Progressed(ActorController worker)
        {
            return new TaskEventArgs { Event = EventType.Progressed, Woker = worker };
        }

        public static TaskEventArgs Finished(ActorController worker)
        {
            return new TaskEventArgs { Event = EventType.Finished, Woker = worker };
        }

        /// <summary>
        /// Reset names no worker, unlike the four work events above, so subscribers must not expect
        /// Woker here.
        /// </summary>
        public static TaskEventArgs Reset()
        {
            return new TaskEventArgs { Event = EventType.Reset };
        }
    }
}
