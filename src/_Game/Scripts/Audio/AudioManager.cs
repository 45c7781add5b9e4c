/*
 * Manages FMOD Studio bank loading and the game's mixer buses. Initialize starts a coroutine that
 * loads every bank named in Banks and waits for FMOD to finish, recording the outcome in
 * BanksLoaded. Bus handles are looked up lazily by path and cached in fields. Each bus operation
 * except UnpauseAudio first passes its bus through ValidateBus and returns early when no handle
 * exists. Pause and mute state are tracked locally, so repeated pause or unpause calls only log.
 * OnEnable registers this instance with MendelTools unless an AudioManager is already registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;
using FMODUnity;

namespace TalvaTix.Audio
{
	public class AudioManager : ExtendedBehavior, IValidatable
    {
        #region Properties

        /// <summary>
        /// List of all the banks that we are using to load and/or cache.
        /// </summary>
        [BankRef]
        public List<string> Banks;

        private float _musicVol;
        /// <summary>
        /// Written by LoadMasterBank: true once all banks finish loading, false if any LoadBank
        /// call threw.
        /// </summary>
        public bool BanksLoaded = true;
        public float PauseAudioDelay = 0.3f;

        #endregion //Properties

        #region Mixer busses

        /// <summary>
        /// Unset bus structs have no handle, which makes the matching property fetch the bus on
        /// first access.
        /// </summary>
        private FMOD.Studio.Bus _masterBus;
        private FMOD.Studio.Bus _musicBus;
        private FMOD.Studio.Bus _sfxBus;
        private FMOD.Studio.Bus _dialogueBus;
        private bool _audioPaused;
        private bool _mute;

        public Bus MasterBus
        {
            get
            {
                // The lookup runs only while no valid handle is cached, so a failed lookup is
                // retried on the next access. On failure the handle-less struct is returned, and
                // callers using ValidateBus stop there.
                if ( !_masterBus.hasHandle() )
                {
                    try
                    {
                        // "bus:/" is the FMOD path of the master bus; the other buses are its
                        // children by name.
                        _masterBus = RuntimeManager.GetBus( "bus:/" );
                    }
                    catch ( Exception e )
                    {
                        Debug.LogError( LogText.AudioError( "Failed to get MasterBus : " + e.Message ), this );
                    }
                }
                return _masterBus;
            }
        }

        public Bus MusicBus
        {
            get
            {
                if ( !_musicBus.hasHandle() )
                {
                    try
                    {
                        _musicBus = RuntimeManager.GetBus( "bus:/Music" );
                    }
                    catch ( Exception e )
                    {
                        Debug.LogError( LogText.AudioError( "Failed to get MusicBus : " + e.Message ), this );
                    }
                }
                return _musicBus;
            }
        }

        public Bus SFXBus
        {
            get
            {
                if ( !_sfxBus.hasHandle() )
                {
                    try
                    {
                        _sfxBus = RuntimeManager.GetBus( "bus:/SFX" );
                    }
                    catch ( Exception e )
                    {
                        Debug.LogError( LogText.AudioError("Failed to get SFXBus : " + e.Message ), this );
                    }
                }
                return _sfxBus;
            }
        }

        public Bus DialogueBus
        {
            get
            {
                if ( !_dialogueBus.hasHandle() )
                {
                    try
                    {
                        _dialogueBus = RuntimeManager.GetBus( "bus:/Dialogue" );
                    }
                    catch ( Exception e )
                    {
                        Debug.LogError( LogText.AudioError("Failed to get DialogueBus : " + e.Message ), this );
                    }
                }
                return _dialogueBus;
            }
        }

        /// <summary>
        /// Changed only by PauseAudio and UnpauseAudio, which use it to skip redundant FMOD calls.
        /// </summary>
        public bool AudioPaused
        {
            get { return _audioPaused; }
            private set { _audioPaused = value; }
        }

        public bool Mute
        {
            get { return _mute; }
            private set { _mute = value; }
        }

        /// <summary>
        /// Holds the last value given to the matching setter, unclamped; it stays 0 until that
        /// setter runs and is never read back from FMOD.
        /// </summary>
        public float MusicVolume { get; private set; }
        public float DialogueVolume { get; private set; }
        public float SFXVolume { get; private set; }

        #endregion //Mixer busses

        #region Initialization

        /// <summary>
        /// The coroutine is started without being awaited, so Initialized is true before any bank
        /// has loaded; completion shows up only in BanksLoaded.
        /// </summary>
        public override void Initialize()
        {
            StartCoroutine( LoadMasterBank() );
            Initialized = true;
        }

        /// <summary>
        /// Queues a load for each named bank, waits one frame, then polls each frame until FMOD
        /// reports no bank loading. Any exception from LoadBank sets failed, which skips the wait
        /// and leaves BanksLoaded false.
        /// </summary>
        public IEnumerator LoadMasterBank()
        {
            bool failed = false;

            for( int i = 0; i < Banks.Count; i++ )
            {
                // Null or empty entries in the list are skipped rather than passed to FMOD.
                if ( string.IsNullOrEmpty( Banks[i] ) ) continue;

                try
                {
                    // The true argument also loads the bank's sample data.
                    RuntimeManager.LoadBank( Banks[i], true );
                }
                catch( Exception e )
                {
                    Debug.LogError( "Failed to load bank " + e.Message );
                    // Loading continues for the remaining banks even after one fails.
                    failed = true;
                }
            }

            yield return null;

            if ( !failed )
            {
                // A bank still loading after the first frame holds the coroutine here, one frame
                // per check.
                while ( RuntimeManager.AnyBankLoading() )
                {
                    yield return null;
                }

                BanksLoaded = true;
            }
            else
            {
                // failed is always true in this branch, so this sets BanksLoaded to false.
                BanksLoaded = !failed;
                yield return null;
            }
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            // The first enabled AudioManager becomes the registered tool. Later instances only log
            // and stay unregistered.
            if ( !MendelTools.ContainsTool( MendelTools.GameTools.AudioManager ) )
            {
                MendelTools.RegisterTool( MendelTools.GameTools.AudioManager, this );
            }
            else
            {
                Debug.Log( "There's already audio manager!", this );
            }
        }

        protected override void OnDestroy()
        {
            // Destruction during application quit is expected; any other destruction is logged as
            // an error before base cleanup runs.
            if( !ApplicationQuitting )
            {
                Debug.LogError( "Something destroyed AudioManager " + name );
            }
            base.OnDestroy();
        }

        #endregion //Initialization

        #region Validation

        public void AssertVariableDataIsValid()
        {
            // Counts every AudioManager loaded in the scenes and registers a validator issue when
            // there is more than one.
            AudioManager[] man = FindObjectsOfType<AudioManager>();
            if ( man.Length > 1 )
            {                
                ValidatorIssue.CreateAndRegisterValidatorIssue( "Multiple AudioManagers found, please make sure there's only one and that's in audio scene", this );
            }
        }
        #endregion //Validation

        #region Functionality

        /// <summary>
        /// Sets mute and also forces the master volume to 0 or 1. Unmuting therefore restores full
        /// master volume, whatever level it had before.
        /// </summary>
        public void SetMasterMute( bool value )
        {
            if ( !ValidateBus( MasterBus, "MasterBus" ) ) return;

            Debug.Log( LogText.Audio("Master mute set to " + value ) );
            Mute = value;
            MasterBus.setMute( value );
            if ( value )
            {
                MasterBus.setVolume( 0 );
            }
            else
            {
                MasterBus.setVolume( 1 );
            }
        }

        /// <summary>
        /// Example: 0.5 unmutes the music bus and sets its volume to 0.5. Both 0 and -0.2 mute it
        /// and set volume 0, but MusicVolume keeps the raw value passed in.
        /// </summary>
        public void SetMusicVolume( float value )
        {
            if ( !ValidateBus( MusicBus, "MusicBus" ) ) return;

            MusicVolume = value;
            Debug.Log( LogText.Audio("MusicVolume set to " + value ) );
            if ( MusicVolume > 0 )
            {
                MusicBus.setMute( false );
                MusicBus.setVolume( MusicVolume );
            }
            else
            {
                MusicBus.setMute( true );
                MusicBus.setVolume( 0 );
            }
        }

        /// <summary>
        /// Same rule as SetMusicVolume: a value above 0 unmutes and applies it, anything else mutes
        /// the bus at volume 0.
        /// </summary>
        public void SetDialogueVolume( float value )
        {
            if ( !ValidateBus( DialogueBus, "DialogBus" ) ) return;

            DialogueVolume = value;
            Debug.Log( LogText.Audio("DialogueVolume set to " + value ) );
            if ( DialogueVolume > 0 )
            {
                DialogueBus.setMute( false );
                DialogueBus.setVolume( DialogueVolume );
            }
            else
            {
                DialogueBus.setMute( true );
                DialogueBus.setVolume( 0 );
            }
        }

        /// <summary>
        /// Same rule as SetMusicVolume, applied to the SFX bus.
        /// </summary>
        public void SetSFXVolume( float value )
        {
            if ( !ValidateBus( SFXBus, "SFXBus" ) ) return;

            SFXVolume = value;
            Debug.Log( LogText.Audio("SFXVolume set to " + value ) );
            if ( SFXVolume > 0 )
            {
                SFXBus.setMute( false );
                SFXBus.setVolume( SFXVolume );
            }
            else
            {
                SFXBus.setMute( true );
                SFXBus.setVolume( 0 );
            }
        }

        /// <summary>
        /// IMMEDIATE cuts every event routed through the master bus without fade-outs, so nothing
        /// on any child bus keeps playing.
        /// </summary>
        public void StopAllMasterBusEvents()
        {
            if ( !ValidateBus( MasterBus, "MasterBus" ) ) return;

            Debug.Log( LogText.Audio("Stopping all audio-events!" ) );
            MasterBus.stopAllEvents( STOP_MODE.IMMEDIATE );


        }

        /// <summary>
        /// Pausing the master bus suspends everything beneath it, and the paused flag is set before
        /// the FMOD call.
        /// </summary>
        public void PauseAudio()
        {
            if ( !ValidateBus( MasterBus, "MasterBus" ) ) return;

            if ( !AudioPaused )
            {
                Debug.Log( LogText.Audio("Pausing MasterBus!" ) );
                AudioPaused = true;
                MasterBus.setPaused( AudioPaused );
            }
            else
            {
                Debug.Log( LogText.Audio("Audio already paused" ) );
            }
        }

        /// <summary>
        /// Runs only when PauseAudio has set AudioPaused. PauseAudio sets it only after the master
        /// bus validated, so this reuses that bus without calling ValidateBus.
        /// </summary>
        public void UnpauseAudio()
        {
            if ( AudioPaused )
            {
                Debug.Log( LogText.Audio("Unpausing MasterBus!" ) );
                AudioPaused = false;
                MasterBus.setPaused( AudioPaused );
            }
            else
            {
                Debug.Log( LogText.Audio("Audio already playing" ) );
            }
        }

        /// <summary>
        /// Stops only events on the dialogue bus immediately, leaving music and SFX playing.
        /// </summary>
        public void EndDialogs()
        {
            if ( !ValidateBus( DialogueBus, "DialogueBus" ) ) return;

            Debug.Log( LogText.Audio("Stopping all events on DialogueBus!" ) );
            DialogueBus.stopAllEvents( STOP_MODE.IMMEDIATE );
        }

        /// <summary>
        /// Returns whether the bus has a live handle. When it does not, the log names the bus if a
        /// name was given and uses a generic message otherwise.
        /// </summary>
        public bool ValidateBus(Bus targetBus, string busName = "")
        {
            if ( targetBus.hasHandle() == false )
            {
                if( !string.IsNullOrEmpty( busName ) )
                {
                    Debug.LogError( LogText.AudioError(busName + " missing handle!" ) );
                }
                else
                {
                    Debug.LogError( LogText.AudioError("Given bus missing handle!" ) );
                }                ;
                return false;
            }
            return true;
        }
        #endregion //Functionality
    }
}
