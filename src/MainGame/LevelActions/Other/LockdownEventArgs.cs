/*
 * Event data for lockdown notifications, built only through four factory methods that each fix the
 * event type and the LockDown flag. Start and stop set LockDown to true and false; Attach and
 * Initialized pass through the caller's flag.
 */
using System;
using UnityEngine;

namespace TalvaTix
{
    public class LockdownEventArgs : EventArgs
    {
        public enum EventType
        {
            Attach,
            StartLockdown,
            StopLockdown,
            Initialized,
        }

        public EventType Event { get; private set; }

        public bool LockDown { get; private set; }

        /// <summary>
        /// Set only by StartLockDown and EndLockDown, and null there when they are called with no
        /// argument.
        /// </summary>
        public LockdownMachine Machine { get; private set; } = null;

        public static LockdownEventArgs Attach(bool lockDown)
        {
            var args = new LockdownEventArgs() { Event = EventType.Attach, LockDown = lockDown };
            return args;
        }

        public static LockdownEventArgs Initialized(bool lockDown)
        {
            var args = new LockdownEventArgs() { Event = EventType.Initialized, LockDown = lockDown };
            return args;
        }

        public static LockdownEventArgs StartLockDown(LockdownMachine machine = null)
        {
            var args = new LockdownEventArgs() { Event = EventType.StartLockdown, LockDown = true, Machine = machine };
            return args;
        }

        public static LockdownEventArgs EndLockDown(LockdownMachine machine = null)
        {
            var args = new LockdownEventArgs() { Event = EventType.StopLockdown, LockDown = false, Machine = machine };
            return args;
        }
    }
}
