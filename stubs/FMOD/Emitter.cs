// Stand-in for FMODUnity's StudioEventEmitter and editor attributes (FMOD for Unity): a component that plays one event through RuntimeManager.
using System;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    /// <summary>
    /// Only three members here; FMOD for Unity's enum also has trigger, collision, enable and mouse
    /// events.
    /// </summary>
    public enum EmitterGameEvent
    {
        None,
        ObjectStart,
        ObjectDestroy
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class BankRefAttribute : Attribute
    {
    }

    [Serializable]
    public class ParamRef
    {
        public string Name;
        public float Value;
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        [EventRef]
        public string Event = "";
        public EmitterGameEvent PlayEvent = EmitterGameEvent.None;
        public EmitterGameEvent StopEvent = EmitterGameEvent.None;
        public GameObject OverrideGameObject;
        public ParamRef[] Params = new ParamRef[0];

        private EventInstance instance;

        private void Start()
        {
            HandleGameEvent(EmitterGameEvent.ObjectStart);
        }

        private void OnDestroy()
        {
            HandleGameEvent(EmitterGameEvent.ObjectDestroy);
            Stop();
            instance.release();
        }

        private void HandleGameEvent(EmitterGameEvent gameEvent)
        {
            if (PlayEvent == gameEvent)
            {
                Play();
            }
            if (StopEvent == gameEvent)
            {
                Stop();
            }
        }

        public void Play()
        {
            if (string.IsNullOrEmpty(Event))
            {
                return;
            }
            if (!instance.isValid())
            {
                instance = RuntimeManager.CreateInstance(Event);
            }
            foreach (ParamRef param in Params)
            {
                instance.setParameterByName(param.Name, param.Value);
            }
            instance.start();
        }

        public void Stop()
        {
            instance.stop(STOP_MODE.ALLOWFADEOUT);
        }

        /// <summary>
        /// FMOD for Unity returns false for an invalid instance; this stub reads the playback state
        /// without that check.
        /// </summary>
        public bool IsPlaying()
        {
            PLAYBACK_STATE state;
            instance.getPlaybackState(out state);
            return state != PLAYBACK_STATE.STOPPED;
        }

        public void SetParameter(string name, float value)
        {
            instance.setParameterByName(name, value);
        }
    }
}
