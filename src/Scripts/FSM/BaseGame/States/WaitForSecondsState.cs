/*
 * Waits a fixed WaitTime, counted down by the per-frame Time.deltaTime, then changes to the
 * configured next state. Exit resets the timer, so each entry starts fresh from Enter.
 */
using UnityEngine;
using TalvaTix.FSM;

namespace TalvaTix.Audio
{
    public class WaitForSecondsState : BaseState
    {
        public StateSettings Settings;
        
        public float WaitTime = 3;

        protected Utilities.TickTimer _timer = new Utilities.TickTimer();

        public WaitForSecondsState()
        {
          
        }

        public override void Enter()
        {
            _timer.Start(WaitTime);
        }

        public override void Excecute()
        {
            if (_timer.Tick(Time.deltaTime))
            {
                // With no next state set, this state triggers no transition itself.
                if (Settings.ChangeStateOnFinished != null)
                    CurrentFSM.ChangeState(Settings.ChangeStateOnFinished);
            }
        }

        public override void Exit()
        {
            _timer.Reset();
        }
    }
}
