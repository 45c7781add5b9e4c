/*
 * Builds the event payloads that a cinematic player sends to its observers. Each static factory
 * pairs one EventType with a PlayState. Because the setters are private, only these factories fill
 * in the two properties.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace TalvaTix
{
    public class PlayableDirectorEventArgs : System.EventArgs
    {
        // Define what actions to take when the event is called
        public enum EventType { Attach = 0, StateChanged, ExitState, EnterState, StartedPlaying, FinishedPlaying, FinishedLoop, Paused, Stopped };

        /// <summary>
        /// Set once by a factory, so observers can switch on it to choose how to react.
        /// </summary>
        public EventType Event { get; private set; }
        /// <summary>
        /// What this state means depends on the event: ExitState carries the state being left,
        /// while Attach carries the player's state when the observer joined.
        /// </summary>
        public PlayState State { get; private set; }

        /// <summary>
        /// Sent straight to a newly attached observer so it learns the current state without
        /// waiting for a change.
        /// </summary>
        public static PlayableDirectorEventArgs Attach(PlayState currentState)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.Attach,
                State = currentState,
            };
        }
        public static PlayableDirectorEventArgs StateChanged(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.StateChanged,
                State = state,
            };
        }
        /// <summary>
        /// The player sends this after StateChanged and before EnterState, carrying the old state.
        /// </summary>
        public static PlayableDirectorEventArgs ExitState(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.ExitState,
                State = state,
            };
        }
        public static PlayableDirectorEventArgs EnterState(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.EnterState,
                State = state,
            };
        }

        /// <summary>
        /// Carries the player's state at the moment the end was detected, not a target state.
        /// </summary>
        public static PlayableDirectorEventArgs FinishedPlaying(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.FinishedPlaying,
                State = state,
            };
        }
        public static PlayableDirectorEventArgs StartedPlaying(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.StartedPlaying,
                State = state,
            };
        }

        /// <summary>
        /// Raised each time a looping director's time drops below the previous frame's time.
        /// </summary>
        public static PlayableDirectorEventArgs FinishedLoop(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.FinishedLoop,
                State = state,
            };
        }
        public static PlayableDirectorEventArgs Paused(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.Paused,
                State = state,
            };
        }
        public static PlayableDirectorEventArgs Stopped(PlayState state)
        {
            return new PlayableDirectorEventArgs
            {
                Event = EventType.Stopped,
                State = state,
            };
        }
    }
}
