// Stand-in for UnityEngine.Playables (Unity engine): a PlayableDirector whose time runs with the frames over its asset's duration.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public enum DirectorWrapMode
    {
        Hold,
        Loop,
        None
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract double duration { get; }
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public DirectorWrapMode extrapolationMode;
        public bool playOnAwake = true;
        public double time;

        public PlayState state { get; private set; }

        public double duration
        {
            get
            {
                return playableAsset != null ? playableAsset.duration : 0;
            }
        }

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void Update()
        {
            if (state != PlayState.Playing)
            {
                return;
            }
            time += Time.deltaTime;
            double end = duration;
            if (time < end)
            {
                return;
            }
            if (extrapolationMode == DirectorWrapMode.Loop)
            {
                time = end > 0 ? time % end : 0;
            }
            else if (extrapolationMode == DirectorWrapMode.Hold)
            {
                time = end;
            }
            else
            {
                Stop();
            }
        }

        public void Play()
        {
            state = PlayState.Playing;
            if (played != null)
            {
                played(this);
            }
        }

        public void Pause()
        {
            if (state == PlayState.Playing)
            {
                state = PlayState.Paused;
                if (paused != null)
                {
                    paused(this);
                }
            }
        }

        public void Resume()
        {
            state = PlayState.Playing;
        }

        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
            if (stopped != null)
            {
                stopped(this);
            }
        }

        /// <summary>
        /// Evaluate does nothing in this stub, unlike Unity, which evaluates the playable graph at
        /// the current time and applies the result.
        /// </summary>
        public void Evaluate()
        {
        }
    }
}
