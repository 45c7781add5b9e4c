// Event data published by an NPC (what it hears, sees, is told and does).
using System;
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// The setters are private, so values come from the static factories, each setting Event and at
    /// most one payload. A plain new instance has Event equal to Attach, the first member. Readers
    /// must check Event before using EventPosition, NpcCommand or State, which otherwise hold
    /// defaults.
    /// </summary>
    public class NPCEventArgs : EventArgs
    {
        /// <summary>
        /// No explicit values are given, so each member's number is its position, with Attach as 0.
        /// Inserting or reordering members renumbers the ones after it, which matters anywhere
        /// these are stored or compared as integers.
        /// </summary>
        public enum EventType
        {
            Attach,
            GotLost,
            LocationReached,
            MovingToLocation,
            NotScared,
            ResumedMoving,
            Scared,
            SeesAlien,
            StartedHiding,
            StartedRunning,
            StoppedHiding,
            StoppedMoving,
            StoppedRunning,
            WayBlockedByDoor,
            HearsMovement,
            HearsMovementAirducts,
            ReceivedCommand,
            StateChanged
        }

        public EventType Event { get; private set; }
        /// <summary>
        /// Set only by HearsMovement and HearsMovementAirducts; it is Vector3.zero for every other
        /// event.
        /// </summary>
        public Vector3 EventPosition { get; private set; }
        /// <summary>
        /// Set only by ReceivedCommand; it is null for every other event.
        /// </summary>
        public NPCCommand NpcCommand { get; private set; }
        /// <summary>
        /// Set only by StateChanged; otherwise it holds the enum's default value.
        /// </summary>
        public NPC.NPCState State { get; private set; }

        public static NPCEventArgs Attach()
        {
            return new NPCEventArgs { Event = EventType.Attach };
        }

        /// <summary>
        /// Hearing in the air ducts is its own event type, so observers can tell it apart from
        /// plain HearsMovement with the same position payload.
        /// </summary>
        public static NPCEventArgs HearsMovement(Vector3 position)
        {
            return new NPCEventArgs { Event = EventType.HearsMovement, EventPosition = position };
        }

        public static NPCEventArgs HearsMovementAirducts(Vector3 position)
        {
            return new NPCEventArgs { Event = EventType.HearsMovementAirducts, EventPosition = position };
        }

        public static NPCEventArgs ReceivedCommand(NPCCommand command)
        {
            return new NPCEventArgs { Event = EventType.ReceivedCommand, NpcCommand = command };
        }

        public static NPCEventArgs StateChanged(NPC.NPCState state)
        {
            return new NPCEventArgs { Event = EventType.StateChanged, State = state };
        }

        /// <summary>
        /// The factories from here on carry no payload. SeesAlien, for instance, gives no position,
        /// so EventPosition stays zero.
        /// </summary>
        public static NPCEventArgs GotLost()
        {
            return new NPCEventArgs { Event = EventType.GotLost };
        }

        public static NPCEventArgs LocationReached()
        {
            return new NPCEventArgs { Event = EventType.LocationReached };
        }

        public static NPCEventArgs MovingToLocation()
        {
            return new NPCEventArgs { Event = EventType.MovingToLocation };
        }

        public static NPCEventArgs NotScared()
        {
            return new NPCEventArgs { Event = EventType.NotScared };
        }

        public static NPCEventArgs ResumedMoving()
        {
            return new NPCEventArgs { Event = EventType.ResumedMoving };
        }

        public static NPCEventArgs Scared()
        {
            return new NPCEventArgs { Event = EventType.Scared };
        }

        public static NPCEventArgs SeesAlien()
        {
            return new NPCEventArgs { Event = EventType.SeesAlien };
        }

        public static NPCEventArgs StartedHiding()
        {
            return new NPCEventArgs { Event = EventType.StartedHiding };
        }

        public static NPCEventArgs StartedRunning()
        {
            return new NPCEventArgs { Event = EventType.StartedRunning };
        }

        public static NPCEventArgs StoppedHiding()
        {
            return new NPCEventArgs { Event = EventType.StoppedHiding };
        }

        public static NPCEventArgs StoppedMoving()
        {
            return new NPCEventArgs { Event = EventType.StoppedMoving };
        }

        public static NPCEventArgs StoppedRunning()
        {
            return new NPCEventArgs { Event = EventType.StoppedRunning };
        }

        public static NPCEventArgs WayBlockedByDoor()
        {
            return new NPCEventArgs { Event = EventType.WayBlockedByDoor };
        }
    }
}
