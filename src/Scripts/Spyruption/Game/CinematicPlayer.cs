using UnityEngine;
using UnityEngine.Playables;
using System;

namespace TalvaTix
{
    public class CinematicPlayer : ExtendedBehavior, ISubject<PlayableDirectorEventArgs>, IValidatable
    {
        public PlayableDirector TargetPlayable; // The Playable Director
        private float elapsed;                  // The time since the animation attached to the Playable Director has started playing
        public bool debugSpam;
        public bool Finished { get; private set; }
        private double lastplayableTime;

        protected override void OnEnable()
        {
            base.OnEnable();

            // Register for all the events on the target playable director.
            if (TargetPlayable != null)
            {
                TargetPlayable.played += OnPlay;
                TargetPlayable.stopped += OnStop;
                TargetPlayable.paused += OnPause;
            }
            MendelTools.BehaviorRegister.RegisterCinematicPlayer(this);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            // Unregister from the events.
            if (TargetPlayable != null)
            {
                TargetPlayable.played -= OnPlay;
                TargetPlayable.stopped -= OnStop;
                TargetPlayable.paused -= OnPause;
            }
        }
        protected override void OnDestroy()
        {
            MendelTools.BehaviorRegister.DeregisterCinematicPlayer(this);
            base.OnDestroy();
        }

        public void Update()
        {
            if (TargetPlayable == null)
            {
                return;
            }
            // Call all the actions and back events when the player's state changes.
            if (CurrentState != TargetPlayable.state)
            {
                ChangeState(TargetPlayable.state);
            }

            // hack for unity bug where the on stopped event isnt firing even tho the playable director is done
            if (Application.isEditor
                && TargetPlayable.time != lastplayableTime
                && TargetPlayable.state == PlayState.Paused
                && TargetPlayable.time == TargetPlayable.playableAsset.duration)
            {
                Debug.Log(string.Format("{0} {1} {2} t: {3}", GetType().Name, gameObject.name, "hax firing cinamatic player event. thanks unity", Time.time));
                ChangeState(PlayState.Playing); //this should mark it as finished playing and send teh appropriate events
            }

            // Did we finish playing the looped animation? If so, fire the back event.
            lastplayableTime = TargetPlayable.time;
            if (CurrentState == PlayState.Playing)
            {
                if (TargetPlayable.extrapolationMode == DirectorWrapMode.Hold)
                {
                    if (!Finished && TargetPlayable.time == TargetPlayable.duration)
                    {
                        Finished = true;
                        if (handler != null)
                            handler(this, PlayableDirectorEventArgs.FinishedPlaying(CurrentState));
                    }
                }
                else if (TargetPlayable.extrapolationMode == DirectorWrapMode.Loop
                    && TargetPlayable.time < elapsed)
                {
                    if (handler != null)
                        handler(this, PlayableDirectorEventArgs.FinishedLoop(CurrentState));
                }
                elapsed = (float)TargetPlayable.time;
            }
        }

        // PlayableDirector callbacks.
        void OnPause(PlayableDirector obj)
        {
            Debug.Log(string.Format("{0} {1} {2} t: {3}", GetType().Name, gameObject.name, "on pause", Time.time));
            if (handler != null)
                handler(this, PlayableDirectorEventArgs.Paused(CurrentState));
         
        }
        void OnStop(PlayableDirector obj)
        {
            Debug.Log(string.Format("{0} {1} {2} t: {3}", GetType().Name, gameObject.name, "on stop", Time.time));
            // If the wrap mode is None, send the back event when the playhead got close to the last frame.
            if (TargetPlayable.extrapolationMode == DirectorWrapMode.None
                && (elapsed / (float)TargetPlayable.duration) > 0.9f
                && !Finished)
            {
                Finished = true;
                if (handler != null)
                    handler(this, PlayableDirectorEventArgs.FinishedPlaying(CurrentState));
            }
        }
        void OnPlay(PlayableDirector obj)
        {
            Finished = false;
            Debug.Log(string.Format("{0} {1} {2} t: {3}", GetType().Name, gameObject.name, "on play", Time.time));

            if (handler != null)
                handler(this, PlayableDirectorEventArgs.StartedPlaying(CurrentState));
        }

        [ContextMenu("Skip")]
        public void Skip()
        {
            if (CurrentState == PlayState.Playing)
            {
                TargetPlayable.time = TargetPlayable.duration; //this is super naughty in a dangerous way. but this avoids having to delete a lot of things at once to skip audio     
            }

            MendelTools.DialogPlayer.EndDialogue(true);
        }

        public void ResetPlayable()
        {
            if (TargetPlayable != null)
            {
                TargetPlayable.time = 0;
                TargetPlayable.Stop();
                TargetPlayable.Evaluate();
            }
            else
            {
                Debug.LogError(LogText.SystemError("Unable to reset Missing reference to target playable!"), this);
            }
        }
        public void Play()
        {
            TargetPlayable.Play();
        }
        /// <summary>
        ///  Called whenever we change the state of the playable director, fires the state events.
        /// </summary>
        /// <param name="state"></param>
        void ChangeState(PlayState state)
        {
            var oldState = CurrentState;
            CurrentState = state;

            if (handler != null)
                handler(this, PlayableDirectorEventArgs.StateChanged(CurrentState));

            if (handler != null)
                handler(this, PlayableDirectorEventArgs.ExitState(oldState));

            if (handler != null)
                handler(this, PlayableDirectorEventArgs.EnterState(state));
        }

        PlayState _currentState;
        public PlayState CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }
        protected EventHandler<PlayableDirectorEventArgs> handler;

        public void Attach(IObserver<PlayableDirectorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            observer.HandleEvent(this, PlayableDirectorEventArgs.Attach(CurrentState));
        }

        public void Detach(IObserver<PlayableDirectorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        public void AssertVariableDataIsValid()
        {
            if (TargetPlayable == null)
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to target playable, the script will do nothing.");
        }
    }
}
