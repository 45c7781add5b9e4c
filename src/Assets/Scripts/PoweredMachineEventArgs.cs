// Event data published by a PoweredMachine (and passed on by the PowerSystem): power up/down, refusals, system power loss.
using System;

namespace TalvaTix
{
    /// <summary>
    /// Event and Machine have private setters, so the factories set them; machine events carry the
    /// MachineType, while OnAttach and the two system-wide events leave Machine at its default.
    /// </summary>
    public class PoweredMachineEventArgs : EventArgs
    {
        /// <summary>
        /// Attach is first, so it is also the value of an instance built outside the factories.
        /// </summary>
        public enum EventType
        {
            Attach,
            PoweredUp,
            PoweredDown,
            /// <summary>
            /// PowerOn sends this for any refusal that isn't Locked or Offline.
            /// </summary>
            InsuffientPower,
            LockedCantPower,
            OfflineCantPower,
            /// <summary>
            /// These two carry no machine and aren't raised by PoweredMachine's own code.
            /// </summary>
            SystemLostPower,
            SystemRegainedPower
        }

        public EventType Event { get; private set; }
        public MachineType Machine { get; private set; }

        /// <summary>
        /// Sent by PoweredMachine.Attach to each observer as it is attached.
        /// </summary>
        public static PoweredMachineEventArgs OnAttach()
        {
            return new PoweredMachineEventArgs { Event = EventType.Attach };
        }

        public static PoweredMachineEventArgs SystemLostPower()
        {
            return new PoweredMachineEventArgs { Event = EventType.SystemLostPower };
        }

        public static PoweredMachineEventArgs SystemRegainedPower()
        {
            return new PoweredMachineEventArgs { Event = EventType.SystemRegainedPower };
        }

        public static PoweredMachineEventArgs PoweredUp(MachineType machine)
        {
            return new PoweredMachineEventArgs { Event = EventType.PoweredUp, Machine = machine };
        }

        public static PoweredMachineEventArgs PoweredDown(MachineType machine)
        {
            return new PoweredMachineEventArgs { Event = EventType.PoweredDown, Machine = machine };
        }

        public static PoweredMachineEventArgs InsuffientPower(MachineType machine)
        {
            return new PoweredMachineEventArgs { Event = EventType.InsuffientPower, Machine = machine };
        }

        public static PoweredMachineEventArgs LockedCantPower(MachineType machine)
        {
            return new PoweredMachineEventArgs { Event = EventType.LockedCantPower, Machine = machine };
        }

        public static PoweredMachineEventArgs OfflineCantPower(MachineType machine)
        {
            return new PoweredMachineEventArgs { Event = EventType.OfflineCantPower, Machine = machine };
        }
    }
}
