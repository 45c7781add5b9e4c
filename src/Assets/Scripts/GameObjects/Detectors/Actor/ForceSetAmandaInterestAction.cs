/*
 * Resets the alien's pursuit of Amanda when triggered: it sets the alien's interest to a
 * configured value, stops the chase, drops her known location, makes the alien wait and restarts
 * its Amanda cooldown.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class ForceSetAmandaInterestAction : TriggerableAction, IValidatable
    {
        public float setAmandaInterestTo = 0f;

        public float setXenoWaitAfterAttack;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Does nothing when no alien exists.
            if(Alien.current != null)
            {
                Alien.current.amandaInterest = setAmandaInterestTo;
                Alien.current.SetChaseState(Alien.ChaseState.NotChasing, "no reason");
                Alien.current.hasAmandaLocation = false;
                Alien.current.WaitFor(setXenoWaitAfterAttack);
                Alien.current.ResetAmandaCooldown();
            }
        }

        /// <summary>
        /// Registers no validator issues, so any field values pass.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
        }
    }
}
