/*
 * An integration test phase whose ActivePhase is always false and whose Enter, Exit and Step do
 * nothing.
 */
using TaldaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace TaldaRix
{
    public class LazyPlayingPhase : PelvebexIntegrationTestPhase
    {
        public override bool ActivePhase { get => false; }

        public override void Enter()
        {
        }

        public override void Exit()
        {
        }

        public override void Step()
        {
        }
    }
}
