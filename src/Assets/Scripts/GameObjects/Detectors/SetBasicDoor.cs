/*
 * Sets a referenced door to a configured state when triggered.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetBasicDoor : TriggerableAction
    {
        public BaseDoor Door;
        public DoorState State;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Door must be assigned, as it is used without a check.
            Door.SetDoor(State);
        }
    }
}
