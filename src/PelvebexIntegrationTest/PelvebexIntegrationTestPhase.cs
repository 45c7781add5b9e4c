/*
 * Defines a test phase component whose subclasses report activity and supply enter, step and exit
 * behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TaldaRix {
    public abstract class PelvebexIntegrationTestPhase : MonoBehaviour
    {
        public abstract bool ActivePhase { get; }

        public abstract void Enter();
        public abstract void Step();
        public abstract void Exit();
    }
}
