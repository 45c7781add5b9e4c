// Event data published by a ListenableGameObject when it is activated or deactivated.
using System;

namespace TalvaTix
{
    /// <summary>
    /// Carries only the event kind; each factory returns a new instance.
    /// </summary>
    public class GameObjectEventArgs : EventArgs
    {
        public enum EventType
        {
            Attach,
            Activated,
            Deactivated,
            ActiveOnSessionStart,
            InactiveOnSessionStart
        }

        public EventType Event { get; private set; }

        public static GameObjectEventArgs Attach()
        {
            return new GameObjectEventArgs { Event = EventType.Attach };
        }

        public static GameObjectEventArgs Activated()
        {
            return new GameObjectEventArgs { Event = EventType.Activated };
        }

        public static GameObjectEventArgs Deactivated()
        {
            return new GameObjectEventArgs { Event = EventType.Deactivated };
        }
    }
}
