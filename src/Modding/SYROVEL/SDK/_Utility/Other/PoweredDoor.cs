// A door run by the power supply: powered it shuts (blocking the Xeno and the crew), unpowered it opens.
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix
{
    public class PoweredDoor : PoweredMachine
    {
        [Tooltip("The door this machine drives; found on this GameObject if empty")]
        public BaseDoor Door;

        /// <summary>
        /// Static list of enabled doors shared by all instances, used by GetACloseDoorThatsClosed.
        /// Doors join in OnEnable and leave in OnDisable.
        /// </summary>
        private static readonly List<PoweredDoor> _doors = new List<PoweredDoor>();

        public override MachineType Type { get { return MachineType.Door; } }

        public bool IsClosed
        {
            // Every state other than Open counts as closed; a machine with no BaseDoor never
            // counts as closed.
            get { return Door != null && Door.CurrentState != DoorState.Open; }
        }

        protected override void OnEnable()
        {
            // Finds the door, on this object or a child, before base.OnEnable runs, so anything
            // the base class does on enabling already sees it.
            if (Door == null)
            {
                Door = GetComponentInChildren<BaseDoor>();
            }
            if (!_doors.Contains(this))
            {
                _doors.Add(this);
            }
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            _doors.Remove(this);
            base.OnDisable();
        }

        /// <summary>
        /// Returns the first closed door in list order within range, not the nearest. The check is
        /// strictly less-than, so with range 6 a door exactly 6 units away does not count; null
        /// when none qualify.
        /// </summary>
        public static PoweredDoor GetACloseDoorThatsClosed(Vector3 position, float range = 6f)
        {
            for (int i = 0; i < _doors.Count; i++)
            {
                if (_doors[i].IsClosed && Vector3.Distance(_doors[i].transform.position, position) < range)
                {
                    return _doors[i];
                }
            }
            return null;
        }

        protected override void OnPowerChanged(bool powered)
        {
            if (Door == null)
            {
                Debug.LogError(LogText.SystemError(name + " : PoweredDoor has no door to drive"), this);
                return;
            }
            // Powered maps to Closed only when DoorsCloseWhenPowered is set, and the setting flips
            // the mapping otherwise. Example: setting true and powered true gives Closed; setting
            // false and powered true gives Open. The log fires only on a real change, but SetDoor
            // is called every time.
            DoorState state = powered == MendelTools.GlobalGameSettings.DoorsCloseWhenPowered ? DoorState.Closed : DoorState.Open;
            if (state != Door.CurrentState)
            {
                Debug.Log(LogText.Gameplay(name + " : door " + state));
            }
            Door.SetDoor(state);
        }

        /// <summary>
        /// Player toggles go to PlayerEvents apart from the door change above, one call for each
        /// direction.
        /// </summary>
        protected override void OnPlayerToggled(bool powered)
        {
            if (powered)
            {
                PlayerEvents.PlayerPoweredDoor(this);
            }
            else
            {
                PlayerEvents.UnpoweredDoor(this);
            }
        }
    }
}
