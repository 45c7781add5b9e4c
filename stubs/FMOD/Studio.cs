// Stand-in for FMOD.Studio (FMOD Studio API): event instances and buses whose state is kept by FMODUnity.RuntimeManager; nothing sounds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED,
        STARTING,
        STOPPING
    }

    [Flags]
    public enum EVENT_CALLBACK_TYPE : uint
    {
        CREATED = 0x1,
        DESTROYED = 0x2,
        STARTING = 0x4,
        STARTED = 0x8,
        RESTARTED = 0x10,
        STOPPED = 0x20,
        START_FAILED = 0x40,
        CREATE_PROGRAMMER_SOUND = 0x80,
        DESTROY_PROGRAMMER_SOUND = 0x100,
        ALL = 0xFFFFFFFF
    }

    public delegate RESULT EVENT_CALLBACK(EVENT_CALLBACK_TYPE type, EventInstance instance, IntPtr parameters);

    [StructLayout(LayoutKind.Sequential)]
    public struct PROGRAMMER_SOUND_PROPERTIES
    {
        public IntPtr name;
        public IntPtr sound;
        public int subsoundIndex;
    }

    public struct SOUND_INFO
    {
        public string name_or_data;
        public MODE mode;
        public CREATESOUNDEXINFO exinfo;
        public int subsoundindex;
    }

    public struct System
    {
        // Programmer sounds come from audio tables, and no bank here holds one.
        public RESULT getSoundInfo(string key, out SOUND_INFO info)
        {
            info = new SOUND_INFO();
            return RESULT.ERR_EVENT_NOTFOUND;
        }
    }

    // The kept state of one event instance; RuntimeManager advances it each frame.
    public class EventState
    {
        public string path;
        public PLAYBACK_STATE playback = PLAYBACK_STATE.STOPPED;
        public float elapsed;
        public bool paused;
        public bool released;
        public bool destroyed;
        public float volume = 1f;
        public float pitch = 1f;
        public IntPtr userData;
        public EVENT_CALLBACK callback;
        public EVENT_CALLBACK_TYPE callbackMask;
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public readonly Dictionary<string, float> shownParameters = new Dictionary<string, float>();
        public readonly List<EVENT_CALLBACK_TYPE> pendingCallbacks = new List<EVENT_CALLBACK_TYPE>();
    }

    public struct EventInstance
    {
        internal EventState state;

        public bool hasHandle()
        {
            return state != null;
        }

        public bool isValid()
        {
            return state != null && !state.destroyed;
        }

        private RESULT Do(Action<EventState> change)
        {
            if (!isValid())
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            change(state);
            return RESULT.OK;
        }

        // Callbacks are delivered at the next system update, like FMOD's.
        public RESULT start()
        {
            return Do(s =>
            {
                FMODUnity.RuntimeManager.Log("start " + s.path);
                // Goes straight to PLAYING, with no STARTING state or callback. Starting an event
                // that is already playing queues STARTED again, where FMOD would report RESTARTED.
                s.playback = PLAYBACK_STATE.PLAYING;
                s.elapsed = 0f;
                s.pendingCallbacks.Add(EVENT_CALLBACK_TYPE.STARTED);
            });
        }

        public RESULT stop(STOP_MODE mode)
        {
            return Do(s =>
            {
                // The mode is ignored: even ALLOWFADEOUT stops at once, with no STOPPING state
                // like the one FMOD uses for a fade-out.
                if (s.playback != PLAYBACK_STATE.STOPPED)
                {
                    FMODUnity.RuntimeManager.Log("stop " + s.path);
                    s.playback = PLAYBACK_STATE.STOPPED;
                    s.pendingCallbacks.Add(EVENT_CALLBACK_TYPE.STOPPED);
                }
            });
        }

        public RESULT release()
        {
            return Do(s => s.released = true);
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE playback)
        {
            playback = isValid() ? state.playback : PLAYBACK_STATE.STOPPED;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setPaused(bool paused)
        {
            return Do(s => s.paused = paused);
        }

        public RESULT getPaused(out bool paused)
        {
            paused = isValid() && state.paused;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setVolume(float volume)
        {
            return Do(s => s.volume = volume);
        }

        public RESULT getVolume(out float volume)
        {
            volume = isValid() ? state.volume : 0f;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setPitch(float pitch)
        {
            return Do(s => s.pitch = pitch);
        }

        public RESULT setParameterByName(string name, float value)
        {
            return Do(s =>
            {
                // Any name is stored, whereas FMOD returns an error for a parameter the event does
                // not have.
                s.parameters[name] = value;
                // Printed when it first gets a value or moves by a step that can be heard: 1 or a tenth of the last value shown.
                float shown;
                if (!s.shownParameters.TryGetValue(name, out shown) || Math.Abs(value - shown) >= Math.Max(1f, Math.Abs(shown) / 10f))
                {
                    s.shownParameters[name] = value;
                    FMODUnity.RuntimeManager.Log(s.path + " " + name + " = " + value.ToString("0.0", CultureInfo.InvariantCulture));
                }
            });
        }

        public RESULT getParameterByName(string name, out float value)
        {
            value = 0f;
            if (!isValid())
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            // A name that was never set gives ERR_EVENT_NOTFOUND and 0, rather than the
            // parameter's default value.
            return state.parameters.TryGetValue(name, out value) ? RESULT.OK : RESULT.ERR_EVENT_NOTFOUND;
        }

        public RESULT setCallback(EVENT_CALLBACK callback, EVENT_CALLBACK_TYPE callbackmask = EVENT_CALLBACK_TYPE.ALL)
        {
            return Do(s =>
            {
                s.callback = callback;
                s.callbackMask = callbackmask;
            });
        }

        public RESULT setUserData(IntPtr userdata)
        {
            return Do(s => s.userData = userdata);
        }

        public RESULT getUserData(out IntPtr userdata)
        {
            userdata = isValid() ? state.userData : IntPtr.Zero;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }

    // The kept state of one mixer bus.
    public class BusState
    {
        public string path;
        public float volume = 1f;
        public bool paused;
        public bool mute;
    }

    public struct Bus
    {
        internal BusState state;

        public bool hasHandle()
        {
            return state != null;
        }

        public RESULT setVolume(float volume)
        {
            // There is no null check, so a Bus without a handle throws NullReferenceException here
            // and in the other Bus methods, whereas FMOD returns ERR_INVALID_HANDLE.
            if (state.volume != volume)
            {
                FMODUnity.RuntimeManager.Log(state.path + " volume = " + volume.ToString("0.##", CultureInfo.InvariantCulture));
            }
            state.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = state.volume;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (state.paused != paused)
            {
                IEnumerable<string> playing = FMODUnity.RuntimeManager.EventsOn(state).Where(e => e.state.playback == PLAYBACK_STATE.PLAYING).Select(e => e.state.path);
                FMODUnity.RuntimeManager.Log(state.path + (paused ? " paused" : " unpaused") + " with its playing events: " + string.Join(", ", playing));
            }
            state.paused = paused;
            return RESULT.OK;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = state.paused;
            return RESULT.OK;
        }

        public RESULT setMute(bool mute)
        {
            if (state.mute != mute)
            {
                FMODUnity.RuntimeManager.Log(state.path + (mute ? " muted" : " unmuted"));
            }
            state.mute = mute;
            return RESULT.OK;
        }

        public RESULT getMute(out bool mute)
        {
            mute = state.mute;
            return RESULT.OK;
        }

        public RESULT stopAllEvents(STOP_MODE mode)
        {
            // Every instance routed to the bus stops at once, whatever the mode, because stop
            // ignores the mode here.
            foreach (EventInstance instance in FMODUnity.RuntimeManager.EventsOn(state))
            {
                instance.stop(mode);
            }
            return RESULT.OK;
        }
    }
}
