// Stand-in for FMODUnity.RuntimeManager (FMOD for Unity): the audio device; keeps banks, buses and event instances and advances them each frame, printing what it does.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public class RuntimeManager : MonoBehaviour
    {
        // Designer data (as in the banks): seconds an event plays before it stops by itself.
        // An event not listed has nothing on its timeline here, so it stops at the next update.
        public static readonly Dictionary<string, float> EventLengths = new Dictionary<string, float>();

        private static RuntimeManager instance;

        private readonly List<EventState> events = new List<EventState>();
        private readonly Dictionary<string, BusState> buses = new Dictionary<string, BusState>();
        private readonly HashSet<string> loadedBanks = new HashSet<string>();
        private readonly List<string> pendingBanks = new List<string>();

        private static RuntimeManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("FMOD.UnityIntegration.RuntimeManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<RuntimeManager>();
                }
                return instance;
            }
        }

        public static FMOD.Studio.System StudioSystem
        {
            // Each get returns a new default handle, not the live Studio system that FMOD for
            // Unity returns; the only member it has here is getSoundInfo.
            get { return new FMOD.Studio.System(); }
        }

        public static FMOD.System LowlevelSystem
        {
            get { return new FMOD.System(); }
        }

        public static EventInstance CreateInstance(string path)
        {
            // Here any path creates an instance; the stub does not look the event up in the loaded
            // banks as FMOD does.
            EventState state = new EventState { path = path };
            Instance.events.Add(state);
            return new EventInstance { state = state };
        }

        public static void LoadBank(string bankName, bool loadSamples = false)
        {
            // loadSamples is ignored, and here a bank counts as loaded only at this object's next
            // Update.
            if (!Instance.loadedBanks.Contains(bankName) && !Instance.pendingBanks.Contains(bankName))
            {
                Instance.pendingBanks.Add(bankName);
            }
        }

        public static bool AnyBankLoading()
        {
            return Instance.pendingBanks.Count > 0;
        }

        public static bool HasBankLoaded(string bankName)
        {
            return Instance.loadedBanks.Contains(bankName);
        }

        public static Bus GetBus(string path)
        {
            BusState state;
            // Any path gives a bus, created on first request; the path is not checked against a
            // mixer.
            if (!Instance.buses.TryGetValue(path, out state))
            {
                state = new BusState { path = path };
                Instance.buses[path] = state;
            }
            return new Bus { state = state };
        }

        // The master bus "bus:/" holds every event; "bus:/Name" the events whose path names it.
        private static bool Routes(BusState bus, EventState e)
        {
            string name = bus.path.Substring("bus:/".Length);
            return name.Length == 0 || e.path.IndexOf(name, System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        internal static List<EventInstance> EventsOn(BusState bus)
        {
            List<EventInstance> result = new List<EventInstance>();
            foreach (EventState e in Instance.events)
            {
                if (Routes(bus, e))
                {
                    result.Add(new EventInstance { state = e });
                }
            }
            return result;
        }

        private bool Paused(EventState e)
        {
            if (e.paused)
            {
                return true;
            }
            foreach (BusState bus in buses.Values)
            {
                if (bus.paused && Routes(bus, e))
                {
                    return true;
                }
            }
            return false;
        }

        internal static void Log(string line)
        {
            System.Console.WriteLine("[FMOD] " + line);
        }

        private void Update()
        {
            foreach (string bank in pendingBanks)
            {
                Log("bank loaded: " + bank);
                loadedBanks.Add(bank);
            }
            pendingBanks.Clear();
            foreach (EventState e in events.ToArray())
            {
                if (e.playback == PLAYBACK_STATE.PLAYING && !Paused(e))
                {
                    float length;
                    EventLengths.TryGetValue(e.path, out length);
                    if (e.elapsed >= length)
                    {
                        new EventInstance { state = e }.stop(STOP_MODE.IMMEDIATE);
                    }
                    e.elapsed += Time.unscaledDeltaTime;
                }
                Deliver(e);
                if (e.released && e.playback == PLAYBACK_STATE.STOPPED)
                {
                    e.pendingCallbacks.Add(EVENT_CALLBACK_TYPE.DESTROYED);
                    Deliver(e);
                    e.destroyed = true;
                    events.Remove(e);
                }
            }
        }

        private static void Deliver(EventState e)
        {
            EVENT_CALLBACK_TYPE[] due = e.pendingCallbacks.ToArray();
            e.pendingCallbacks.Clear();
            foreach (EVENT_CALLBACK_TYPE type in due)
            {
                if (e.callback != null && (e.callbackMask & type) != 0)
                {
                    e.callback(type, new EventInstance { state = e }, System.IntPtr.Zero);
                }
            }
        }
    }
}
