/*
 * Wraps one FMOD StudioEventEmitter so other code can play it, stop it, set its parameters and
 * query it, with each call skipped when no emitter is assigned. Awake clears the emitter's
 * automatic play and stop triggers, leaving playback to explicit calls. Validation reports a
 * missing emitter, a missing event path or null trigger entries. A context menu action renames the
 * object after the event path.
 */
using UnityEngine;
using FMODUnity;

namespace TalvaTix.Audio
{
	public class AudioEventOption : ExtendedBehavior, IValidatable
    {
        public StudioEventEmitter AttachedEmitter;

        public Triggerable[] OneShotTriggers;

        public StudioEventEmitter EventEmitter
        {
            get { return AttachedEmitter; }
        }

        private void Awake()
        {
            if( AttachedEmitter != null )
            {
                // Left in for extra safety
                AttachedEmitter.PlayEvent = EmitterGameEvent.None;
                AttachedEmitter.StopEvent = EmitterGameEvent.None;
            }
        }

        public void Play()
        {
            if ( AttachedEmitter != null )
                AttachedEmitter.Play();
        }

        public void Stop()
        {
            if ( AttachedEmitter != null )
                AttachedEmitter.Stop();
        }

        public virtual void SetEventParameter( ParamRef parameter )
        {
            // Forwards the ParamRef's Name and Value to the string overload, which subclasses can
            // override.
            SetEventParameter( parameter.Name, parameter.Value );
        }

        public virtual void SetEventParameter( string id, float value )
        {
            if( AttachedEmitter != null )
            {
                AttachedEmitter.SetParameter( id, value );
            }
        }

        public bool IsPlaying
        {
            get
            {
                if( AttachedEmitter != null )
                {
                    return AttachedEmitter.IsPlaying();
                }
                // Reports false without an emitter, whereas BaseAudioState.IsPlaying reports true
                // in that case.
                return false;
            }
        }

        #region Validation

        public void AssertVariableDataIsValid()
        {
            if( AttachedEmitter == null )
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue( GetType().Name + ": No emitter specified", this );
            }

            if ( AttachedEmitter != null && string.IsNullOrEmpty(AttachedEmitter.Event))
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue( GetType().Name + ": No AudioEvent specified", this );
            }

            if( OneShotTriggers != null )
            {
                for(int i = 0; i < OneShotTriggers.Length; i++ )
                {
                    if( OneShotTriggers[i] == null )
                    {
                        ValidatorIssue.CreateAndRegisterValidatorIssue( GetType().Name + ": Null (empty) entries found in OneShotEvents array", this );
                        // One issue is enough, so the scan stops at the first null entry.
                        break;
                    }
                }
            }
        }

        [ContextMenu( "Rename based on FmodEvent" )]
        public void RenameBasedOnFmodInstance()
        {
            if ( AttachedEmitter == null ) return;

            if ( !string.IsNullOrEmpty( AttachedEmitter.Event ) )
            {
                // Split name by "/" and use the lastmost name for object name 
                string[] splitStrings = AttachedEmitter.Event.Split( '/' );
                // Takes the segment after the last slash, and a path without slashes gives the
                // whole string. Example: "event:/Music/Chase" names the object "Chase".
                string nm = splitStrings[splitStrings.Length - 1];
                name = nm;
            }
        }
        #endregion //Validation
    }
}
