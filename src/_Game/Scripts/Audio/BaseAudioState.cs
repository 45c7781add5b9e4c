/*
 * Base for FSM states that play FMOD audio. It remembers every parameter value set on it and
 * re-applies them all each time the state is entered. It also offers a timer-based delay before
 * leaving. Subclasses supply the emitter by overriding EventEmitter; here it is null, so the base
 * only stores parameters. HandleDelay advances by Time.deltaTime per call, so it tracks real time
 * only when called once per frame.
 */
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

namespace TalvaTix.Audio
{
    public class BaseAudioState : FSM.BaseState
    {
        public virtual StudioEventEmitter EventEmitter
        {
            get { return null; }
        }

        private TalvaTix.Utilities.TickTimer _delayTimer = new Utilities.TickTimer();

        [Tooltip( "Some optional settings to control AudioStates behavior" )]
        public AudioStateSettings Settings;
        
        /// <summary>
        /// Latest value per parameter name. It is kept across Exit, so values survive the state
        /// being left and entered again.
        /// </summary>
        public Dictionary<string, float> SavedParameters = new Dictionary<string, float>();

        public bool IsPlaying
        {
            get
            {
                if( EventEmitter != null )
                {
                    return EventEmitter.IsPlaying();
                }
                // With no emitter the state counts as playing.
                return true;
            }
        }

        private void Awake()
        {
            if( EventEmitter != null )
            {
                // Left in for extra safety
                EventEmitter.PlayEvent = EmitterGameEvent.None;
                EventEmitter.StopEvent = EmitterGameEvent.None;
            }
        }

        public override void Enter()
        {
            base.Enter();
            // Clears any delay left from an earlier visit before the stored parameters are sent
            // again.
            DelayTimer.Reset();
            SetStoredParameters();
        }

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Returns true when the state may leave. A DelayExitTransition at or below zero returns
        /// true at once. Otherwise the first call starts the timer, each call ticks it, and the
        /// call whose Tick reports done resets it and returns true.
        /// </summary>
        public bool HandleDelay()
        {
            if ( Settings.DelayExitTransition > 0 )
            {
                if ( !_delayTimer.Running )
                {
                    _delayTimer.Start( Settings.DelayExitTransition );
                }

                if ( _delayTimer.Tick( Time.deltaTime ) )
                {
                    _delayTimer.Reset();
                    return true;
                }
                else return false;
            }
            return true;
        }

        public Utilities.TickTimer DelayTimer
        {
            get
            {
                return _delayTimer;
            }
            private set
            {
                _delayTimer = value;
            }
        }

        public void SetEventParameter( ParamRef parameter )
        {
            SetEventParameter( parameter.Name, parameter.Value );
        }

        /// <summary>
        /// Updates or adds the stored value before sending it, so a value set while the emitter is
        /// missing is still applied on the next Enter. SetStoredParameters passes false, which also
        /// keeps the dictionary unchanged while it is enumerated.
        /// </summary>
        public virtual void SetEventParameter( string id, float value, bool storeParameter = true )
        {
            if( storeParameter )
            {
                if(SavedParameters.ContainsKey(id))
                {
                    SavedParameters[id] = value;
                }
                else
                {
                    SavedParameters.Add( id, value );
                }
            }

            if ( EventEmitter != null )
            {
                EventEmitter.SetParameter( id, value );
            }
        }

        public virtual void SetStoredParameters()
        {
            foreach( var pair in SavedParameters )
            {
                SetEventParameter( pair.Key, pair.Value, false );
            }
        }

        public virtual void TriggerOneShotAudio( int index )
        {
        }
        #region Validation

        public virtual void RenameBasedOnFmodInstance()
        {
        }
        #endregion //Validation

    }
}
