// Event data published by an ActorController (selection, availability, commands, death, save data).
using System;

namespace TalvaTix
{
    /// <summary>
    /// Each factory pairs one EventType with the actor through Create; only the actor and event
    /// kind are carried.
    /// </summary>
    public class ActorEventArgs : EventArgs
    {
        public enum EventType
        {
            Attach,
            ActorSelected,
            ActorDeselected,
            AvailabilityChanged,
            CommandAvailabilityChanged,
            SetAvailable,
            SetUnavailable,
            StartPathDraw,
            EndPathDraw,
            HighlightChanged,
            ObjectiveChanged,
            ActorDied,
            ActorRevived,
            ResetApply,
            SaveDataApply
        }

        public EventType Event { get; private set; }
        public ActorController ActorController { get; private set; }

        public Characters Character
        {
            // Falls back to Characters.Unspecified when no actor was given, as with Attach()
            // called without an argument.
            get { return ActorController != null ? ActorController.Character : Characters.Unspecified; }
        }

        /// <summary>
        /// Single place where instances are built, so every factory sets both properties the same
        /// way.
        /// </summary>
        private static ActorEventArgs Create(EventType type, ActorController actor)
        {
            return new ActorEventArgs { Event = type, ActorController = actor };
        }

        /// <summary>
        /// The only factory whose actor is optional; it defaults to null.
        /// </summary>
        public static ActorEventArgs Attach(ActorController actor = null)
        {
            return Create(EventType.Attach, actor);
        }

        public static ActorEventArgs ActorSelected(ActorController actor)
        {
            return Create(EventType.ActorSelected, actor);
        }

        public static ActorEventArgs ActorDeselected(ActorController actor)
        {
            return Create(EventType.ActorDeselected, actor);
        }

        public static ActorEventArgs AvailabilityChanged(ActorController actor)
        {
            return Create(EventType.AvailabilityChanged, actor);
        }

        public static ActorEventArgs CommandAvailabilityChanged(ActorController actor)
        {
            return Create(EventType.CommandAvailabilityChanged, actor);
        }

        /// <summary>
        /// SetAvailable and SetUnavailable are event types of their own, separate from
        /// AvailabilityChanged.
        /// </summary>
        public static ActorEventArgs SetAvailable(ActorController actor)
        {
            return Create(EventType.SetAvailable, actor);
        }

        public static ActorEventArgs SetUnavailable(ActorController actor)
        {
            return Create(EventType.SetUnavailable, actor);
        }

        public static ActorEventArgs StartPathDraw(ActorController actor)
        {
            return Create(EventType.StartPathDraw, actor);
        }

        public static ActorEventArgs EndPathDraw(ActorController actor)
        {
            return Create(EventType.EndPathDraw, actor);
        }

        public static ActorEventArgs HighlightChanged(ActorController actor)
        {
            return Create(EventType.HighlightChanged, actor);
        }

        public static ActorEventArgs ObjectiveChanged(ActorController actor)
        {
            return Create(EventType.ObjectiveChanged, actor);
        }

        public static ActorEventArgs ResetApply(ActorController actor)
        {
            return Create(EventType.ResetApply, actor);
        }

        public static ActorEventArgs SaveDataApply(ActorController actor)
        {
            return Create(EventType.SaveDataApply, actor);
        }

        /// <summary>
        /// The factory is named OnActorDied but produces EventType.ActorDied; OnActorRevived
        /// likewise produces ActorRevived.
        /// </summary>
        public static ActorEventArgs OnActorDied(ActorController actor)
        {
            return Create(EventType.ActorDied, actor);
        }

        public static ActorEventArgs OnActorRevived(ActorController actor)
        {
            return Create(EventType.ActorRevived, actor);
        }
    }
}
