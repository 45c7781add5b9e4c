using System;
using FMODUnity;
using UnityEngine;

namespace TalvaTix.Audio
{
    /// <summary>
    /// State used to play a single audio event or state, used mainly fo one-shot music When entering states
    /// </summary>
    public class PlayAudioEventState : BaseAudioState, IValidatable
    {
        /// <summary>
        /// Event to play when state spawns
        /// </summary>
        public StudioEventEmitter AttachedEmitter = null;

        /// <summary>
        /// One-shot triggers that are available for this state
        /// </summary>
        public Triggerable[] OneShotTriggers;

        /// <summary>
        /// Sets Initial Parameters and starts event/stateMusic
        /// </summary>
        public override void Enter()
        {
            DelayTimer.Reset();
            if(EventEmitter == null)
            {
                Debug.LogError(LogText.AudioError("Missing event emitter!"));
                return;
            }

            if(Settings.OverrideSoundPosition != null)
                EventEmitter.OverrideGameObject = Settings.OverrideSoundPosition;

            EventEmitter.Play();
            SetStoredParameters();
        }

        public override void Excecute()
        {
            if (Settings.ChangeStateOnFinished != null && IsPlaying == false)
            {
                if (HandleDelay() == true)
                    CurrentFSM.ChangeState(Settings.ChangeStateOnFinished);
            }
        }

        public override void Exit()
        {
            EventEmitter.Stop();
            base.Exit();
        }

        /// <summary>
        /// Returns the emitter in AttachedEmitter
        /// </summary>
        public override StudioEventEmitter EventEmitter
        {
            get
            {
                return AttachedEmitter;
            }
        }

        [ContextMenu("Rename based on FmodEvent")]
        public override void RenameBasedOnFmodInstance()
        {
            if(EventEmitter == null)
            {
                return;
            }

            if(string.IsNullOrEmpty(EventEmitter.Event) == false)
            {
                var splits = EventEmitter.Event.Split('/');
                var finalName = splits[splits.Length - 1];
                name = finalName;
            }
        }

        public virtual void AssertVariableDataIsValid()
        {
            if(AttachedEmitter == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + ": No attached emitter", this);
            }

            if(AttachedEmitter != null && string.IsNullOrEmpty(AttachedEmitter.Event))
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + ": No AudioEvent specified", this);
            }
        }
    }
}
