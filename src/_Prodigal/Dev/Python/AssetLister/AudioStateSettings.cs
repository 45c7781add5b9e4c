/*
 * Inspector options for audio states. BaseAudioState.HandleDelay treats a DelayExitTransition at
 * or below zero, such as the default -1, as no delay.
 */
using UnityEngine;

namespace TalvaTix.Audio
{
    [System.Serializable]
    public class AudioStateSettings
    {
        [Tooltip( "State to move to once stopped playing, " )]
        public FSM.BaseState ChangeStateOnFinished;

        [Tooltip( "Use position of another transform, leave empty to use transform of the components " )]
        public GameObject OverrideSoundPosition;

        [Tooltip( "Delay the transition to next state after music has finished playing." )]
        public float DelayExitTransition = -1;
    }
}
