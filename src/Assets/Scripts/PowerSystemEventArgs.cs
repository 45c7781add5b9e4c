/*
 * Carries the kind of power-system notification. Each static factory returns a new instance with
 * only Event set. PowerSystem uses these for the attach handshake, initialization, and losing or
 * regaining power.
 */
using System;
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// Container for event data published by the PowerSystem
    /// </summary>
    public class PowerSystemEventArgs : EventArgs
    {
        /// <summary>
        /// Attach is sent only to the observer that just subscribed. The others go to every system
        /// observer.
        /// </summary>
        public enum EventType
        {
            Attach,
            SystemLostPower,
            SystemRegainedPower,
            Initialized,
        }

        public EventType Event { get; private set; }

        public static PowerSystemEventArgs Attach()
        {
            PowerSystemEventArgs eventObj = new PowerSystemEventArgs
            {
                Event = EventType.Attach
            };
            return eventObj;
        }

        public static PowerSystemEventArgs Initialized()
        {
            PowerSystemEventArgs eventObj = new PowerSystemEventArgs
            {
                Event = EventType.Initialized
            };
            return eventObj;
        }

        public static PowerSystemEventArgs SystemRegainedPower()
        {
            PowerSystemEventArgs eventObj = new PowerSystemEventArgs
            {
                Event = EventType.SystemRegainedPower
            };
            return eventObj;
        }

        public static PowerSystemEventArgs SystemLostPower()
        {
            PowerSystemEventArgs eventObj = new PowerSystemEventArgs
            {
                Event = EventType.SystemLostPower
            };
            return eventObj;
        }
    }
}
