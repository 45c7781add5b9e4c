/*
 * Event data announcing save-system stages: attachment, and the start and finish of saving and
 * loading. The only value carried is which stage occurred. Because the setter is private,
 * instances come only from the static factories, one new object per call.
 */
using System;
using Newtonsoft.Json;

namespace TalvaTix.SaveData
{
    public class SaveSystemEventArgs : EventArgs
    {

        /// <summary>
        /// Each stage gets one factory method below, so adding a stage means adding both an enum
        /// value and a matching factory.
        /// </summary>
        public enum EventType
        {
            Attached,
            StartedSaving,
            FinishedSaving,
            StartedLoading,
            FinishedLoading,
        }

        public EventType Event { get; private set; }

        /// <summary>
        /// Named Attach rather than Attached, unlike the other factories, which match their enum
        /// values.
        /// </summary>
        public static SaveSystemEventArgs Attach()
        {
            SaveSystemEventArgs eventArgs = new SaveSystemEventArgs()
            {
                Event = EventType.Attached,
            };
            return eventArgs;
        }

        public static SaveSystemEventArgs StartedSaving()
        {
            SaveSystemEventArgs eventArgs = new SaveSystemEventArgs()
            {
                Event = EventType.StartedSaving,
            };
            return eventArgs;
        }

        public static SaveSystemEventArgs FinishedSaving()
        {
            SaveSystemEventArgs eventArgs = new SaveSystemEventArgs()
            {
                Event = EventType.FinishedSaving,
            };
            return eventArgs;
        }

        public static SaveSystemEventArgs StartedLoading()
        {
            SaveSystemEventArgs eventArgs = new SaveSystemEventArgs()
            {
                Event = EventType.StartedLoading,
            };
            return eventArgs;
        }

        public static SaveSystemEventArgs FinishedLoading()
        {
            SaveSystemEventArgs eventArgs = new SaveSystemEventArgs()
            {
                Event = EventType.FinishedLoading,
            };
            return eventArgs;
        }
    }
}
