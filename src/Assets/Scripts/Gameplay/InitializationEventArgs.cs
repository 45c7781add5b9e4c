// Event data sent when a subject has finished initializing.
using System;

namespace TalvaTix
{
    /// <summary>
    /// Event has a private setter, so outside code picks the type through the two factories; a bare
    /// constructor call leaves it at Attach, the enum's default.
    /// </summary>
    public class InitializationEventArgs : EventArgs
    {
        public enum EventType
        {
            Attach,
            Initialized
        }

        public EventType Event { get; private set; }

        public static InitializationEventArgs Attach()
        {
            return new InitializationEventArgs { Event = EventType.Attach };
        }

        public static InitializationEventArgs Initialized()
        {
            return new InitializationEventArgs { Event = EventType.Initialized };
        }
    }
}
