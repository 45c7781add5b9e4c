/*
 * Shows a scene object only while this state is active. OnEnable hides StateActive, Enter shows
 * it, and Exit hides it again. Each step logs an error against this component when the reference
 * is unset.
 */
using UnityEngine;

namespace TalvaTix.FSM
{
    public class GameplayState : BaseState
    {
        public GameObject StateActive;

        protected override void OnEnable()
        {
            base.OnEnable();

            if (StateActive != null)
            {
                StateActive.SetActive(false);
            }
            else
            {
                Debug.LogError(LogText.SystemError("StateActive missing reference"), this);
            }
        }

        public override void Enter()
        {
            if (StateActive != null)
            {
                StateActive.SetActive(true);
            }
            else
            {
                Debug.LogError(LogText.SystemError("StateActive missing reference"), this);
            }
        }

        public override void Exit()
        {
            // While ExtendedBehavior.ApplicationQuitting is set, Exit returns before it touches
            // StateActive, so nothing is deactivated or logged.
            if (ExtendedBehavior.ApplicationQuitting)
            {
                return;
            }
            if (StateActive != null)
            {
                StateActive.SetActive(false);
            }
            else
            {
                Debug.LogError(LogText.SystemError("StateActive missing reference"), this);
            }
        }
    }
}
