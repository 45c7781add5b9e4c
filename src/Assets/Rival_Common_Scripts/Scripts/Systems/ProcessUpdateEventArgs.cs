/*
 * Event data for reporting a process's lifecycle: started, progress update, or finished. Instances
 * are built only through the static factories because every setter is private.
 */
using System;

namespace TalvaTix
{
    public class ProcessUpdateEventArgs : EventArgs
    {

        public enum EventType
        {
            ProcessStarted,
            ProcessFinished,
            ProcessUpdate
        }

        public EventType Event { get; private set; }
        public float Progress { get; private set; }
        public string ProcessName { get; private set; }

        /// <summary>
        /// Progress is fixed at 0, and ProcessName is left null.
        /// </summary>
        public static ProcessUpdateEventArgs ProcessStarted()
        {
            ProcessUpdateEventArgs eventArgs = new ProcessUpdateEventArgs()
            {
                Event = EventType.ProcessStarted,
                Progress = 0,
            };
            return eventArgs;
        }        

        /// <summary>
        /// Progress is fixed at 1, and ProcessName is left null.
        /// </summary>
        public static ProcessUpdateEventArgs ProcessFinished()
        {
            ProcessUpdateEventArgs eventArgs = new ProcessUpdateEventArgs()
            {
                Event = EventType.ProcessFinished,
                Progress = 1,
            };
            return eventArgs;
        }

        /// <summary>
        /// The progress value is stored unchanged, with no clamping, so a caller passing 50 instead
        /// of 0.5 reports 50. The name defaults to an empty string, not null.
        /// </summary>
        public static ProcessUpdateEventArgs ProcessUpdate(float progress, string processName = "")
        {
            ProcessUpdateEventArgs eventArgs = new ProcessUpdateEventArgs()
            {
                Event = EventType.ProcessUpdate,
                Progress = progress,
                ProcessName = processName
            };
            return eventArgs;
        }
    }
}
