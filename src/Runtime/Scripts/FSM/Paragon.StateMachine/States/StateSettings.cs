/*
 * Names the state to switch to when a state finishes; the wait states skip switching when it is
 * null.
 */
using UnityEngine;

namespace TalvaTix.FSM
{
    [System.Serializable]
    public class StateSettings
    {   
        [Tooltip("State where this state will transition if song is no longer playing")]
        public BaseState ChangeStateOnFinished;
    }
}
