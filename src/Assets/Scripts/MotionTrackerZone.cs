// A motion tracker covering an area of the map: while powered it reports the Xeno entering and leaving its trigger volume.
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// Detection needs three things at once: power, the Xeno inside the trigger, and an
    /// Alien.current; UpdateDetection recomputes this whenever power or occupancy changes and tells
    /// the Alien only when the result changes.
    /// </summary>
    public class MotionTrackerZone : PoweredMachine
    {
        // Debug console toggle (MendelDebug): tint the zone's mesh through its vertex colors instead of its material.
        public static bool tryUseVertexColor;

        private bool _alienInside;
        private bool _detecting;

        public override MachineType Type { get { return MachineType.MotionTrackerZone; } }

        private void OnTriggerEnter(Collider other)
        {
            // GetComponentInParent lets a hit on any child collider of an actor count; colliders
            // with no ActorController, and any character other than the Xeno, are ignored.
            ActorController actor = other.GetComponentInParent<ActorController>();
            if (actor != null && actor.Character == Characters.Xeno)
            {
                _alienInside = true;
                UpdateDetection();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            ActorController actor = other.GetComponentInParent<ActorController>();
            if (actor != null && actor.Character == Characters.Xeno)
            {
                _alienInside = false;
                UpdateDetection();
            }
        }

        protected override void OnPowerChanged(bool powered)
        {
            UpdateDetection();
        }

        /// <summary>
        /// Called from TogglePower only, not from PowerOn, PowerOff, resets or saved data, so
        /// PlayerEvents hears about the player's own switching.
        /// </summary>
        protected override void OnPlayerToggled(bool powered)
        {
            if (powered)
            {
                PlayerEvents.PoweredMTZ(this);
            }
            else
            {
                PlayerEvents.UnpoweredMTZ(this);
            }
        }

        private void UpdateDetection()
        {
            bool detect = IsPowered && _alienInside && Alien.current != null;
            // Nothing is logged or sent unless the result differs from the last one, so repeated
            // enters or power changes that change nothing stay quiet.
            if (detect == _detecting)
            {
                return;
            }
            _detecting = detect;
            // _detecting is already updated at this point; e.g. if Alien.current goes away while
            // detected, detect is false, _detecting is cleared and no LostByMTZ call is made since
            // there is no Alien to tell.
            if (Alien.current == null)
            {
                return;
            }
            Debug.Log(LogText.Gameplay(name + (detect ? " detects the Xeno" : " lost the Xeno")), this);
            if (detect)
            {
                Alien.current.DetectedByMTZ(this);
            }
            else
            {
                Alien.current.LostByMTZ(this);
            }
        }
    }
}
