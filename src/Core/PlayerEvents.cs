/*
 * Broadcasts player actions to attached observers as PlayerEventArgs records. PlayerEvents keeps
 * every subscriber in one multicast delegate; each notify method builds its record through a
 * PlayerEventArgs factory and invokes the delegate, so observers run in the order they were
 * attached. Observers join through Attach and leave through Detach. Each record carries an
 * EventType tag, the object acted on as Target, and, for instructions only, a Count.
 */
using System;

namespace TalvaTix
{
    public class PlayerEvents : ISubject<PlayerEventArgs>
    {
        /// <summary>
        /// Null until the first Attach, and null again once the last observer is detached.
        /// </summary>
        private EventHandler<PlayerEventArgs> handler;

        public PlayerEvents() { }

        /// <summary>
        /// Each notify method does nothing while no observer is attached, because the delegate is
        /// null.
        /// </summary>
        public void PlayerPoweredDoor(PoweredMachine machine)
        {
            if(handler != null)
            {
                handler(this, PlayerEventArgs.PoweredDoor(machine));
            }
        }

        public void UnpoweredDoor(PoweredMachine machine)
        {
            if (handler != null)
            {
                handler(this, PlayerEventArgs.UnpoweredDoor(machine));
            }
        }

        public void PoweredMTZ(MotionTrackerZone machine)
        {
            if (handler != null)
            {
                handler(this, PlayerEventArgs.PoweredMTZ(machine));
            }
        }

        public void UnpoweredMTZ(MotionTrackerZone machine)
        {
            if (handler != null)
            {
                handler(this, PlayerEventArgs.UnpoweredMTZ(machine));
            }
        }

        public void SelectedNPC(ActorController actor)
        {
            if(handler != null)
            {
                handler(this, PlayerEventArgs.SelectedNPC(actor));
            }
        }

        /// <summary>
        /// The count is passed through unchanged into the record's Count.
        /// </summary>
        public void GaveInstructions(ActorController actor, int count)
        {
            if(handler != null)
            {
                handler(this, PlayerEventArgs.GaveInstructions(actor, count));
            }
        }

        public void Attach(IObserver<PlayerEventArgs> observer)
        {
            // Removing first keeps each observer in the delegate once, so attaching the same
            // observer twice does not deliver its events twice.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            // Only the newly attached observer receives this Attach record; observers already
            // attached are not notified.
            observer.HandleEvent(this, PlayerEventArgs.Attach());
        }

        public void Detach(IObserver<PlayerEventArgs> observer)
        {
            // Detaching an observer that was never attached leaves the delegate unchanged.
            handler -= observer.HandleEvent;
        }

    }

    public class PlayerEventArgs : EventArgs
    {
        public enum EventType
        {
            Attach,
            PoweredDoor,
            UnpoweredDoor,
            PoweredMTZ,
            UnpoweredMTZ,
            SelectedNPC,
            GaveInstructions
        }


        public PlayerEventArgs() { }

        public PlayerEventArgs.EventType Event { get; private set; }
        /// <summary>
        /// Null for Attach records, which name no target.
        /// </summary>
        public ExtendedBehavior Target { get; private set; }
        /// <summary>
        /// Zero for every event type except GaveInstructions.
        /// </summary>
        public int Count { get; private set; }

        public static PlayerEventArgs Attach()
        {
            return new PlayerEventArgs { Event = EventType.Attach };
        }

        public static PlayerEventArgs PoweredDoor(PoweredMachine machine)
        {
            return new PlayerEventArgs { Event = EventType.PoweredDoor, Target = machine };
        }

        public static PlayerEventArgs UnpoweredDoor(PoweredMachine machine)
        {
            return new PlayerEventArgs { Event = EventType.UnpoweredDoor, Target = machine };
        }

        public static PlayerEventArgs PoweredMTZ(MotionTrackerZone machine)
        {
            return new PlayerEventArgs { Event = EventType.PoweredMTZ, Target = machine };
        }

        public static PlayerEventArgs UnpoweredMTZ(MotionTrackerZone machine)
        {
            return new PlayerEventArgs { Event = EventType.UnpoweredMTZ, Target = machine };
        }

        public static PlayerEventArgs SelectedNPC(ActorController selectedActor)
        {
            return new PlayerEventArgs { Event = EventType.SelectedNPC, Target = selectedActor };
        }

        public static PlayerEventArgs GaveInstructions(ActorController selectedActor, int count)
        {
            return new PlayerEventArgs { Event = EventType.GaveInstructions, Target = selectedActor, Count = count };
        }

    }

}
