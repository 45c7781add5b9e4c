/*
 * Waits a random time on each entry, then moves the state machine to the configured follow-up
 * state.
 */
using UnityEngine;

namespace TalvaTix.FSM
{
    public class RandomWaitState : BaseState
    {
        public StateSettings Settings;
        public float RangeMin = 1;
        public float RangeMax = 3;

        private Utilities.TickTimer _timer = new Utilities.TickTimer();
        public RandomWaitState()
        {
        }

        public override void Enter()
        {
            // UnityEngine.Random.Range with floats includes both ends, so the defaults give a wait
            // anywhere from 1 to 3 seconds.
            float randomWait = Random.Range(RangeMin, RangeMax);
            _timer.Start(randomWait);
        }

        public override void Excecute()
        {
            if (_timer.Tick(Time.deltaTime))
            {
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
