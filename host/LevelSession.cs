// LEVEL_01's session logic: the nightfall listeners (warnings, distortion, nightfall) and a hold of the countdown at the 30 s warning.
using TalvaTix;
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Pauses the nightfall countdown when the 30 s warning fires and resumes it 5 s later
        /// through a delay timer whose Triggerable unpauses it. NightfallListener builds each
        /// listener object and returns its Triggerable, so callers add actions to that same
        /// GameObject. The 15 s, distortion and nightfall-begins listeners get no actions here.
        /// </summary>
        static partial void AddSessionParts(Transform logic)
        {
            Triggerable warning30 = NightfallListener(logic, "Nightfall_30s", NightFallEventArgs.EventType.Remaining30s);
            // Actions on the warning's GameObject run together: this pause, then the timer start
            // below.
            warning30.gameObject.AddComponent<SetNightfallPausedAction>().SetPaused = true;
            DelayTimer hold = Guid(Obj("NightfallHold", logic, 0f, 0f, 0f).AddComponent<DelayTimer>());
            hold.Delay = 5f;
            hold.NotifyTriggerable = hold.gameObject.AddComponent<Triggerable>();
            // As in NightfallListener, OneShot is cleared so this trigger is not limited to one
            // firing.
            hold.NotifyTriggerable.OneShot = false;
            hold.gameObject.AddComponent<SetNightfallPausedAction>().SetPaused = false;
            SetDelayTimerAction startHold = warning30.gameObject.AddComponent<SetDelayTimerAction>();
            startHold.DelayedTrigger = hold;
            startHold.SetTimer = SetDelayTimerAction.TimerStates.Started;

            // The returned Triggerables are dropped, so these listeners carry no actions.
            NightfallListener(logic, "Nightfall_15s", NightFallEventArgs.EventType.Remaining15s);
            NightfallListener(logic, "Nightfall_Distortion", NightFallEventArgs.EventType.Distortion);
            NightfallListener(logic, "Nightfall_Begins", NightFallEventArgs.EventType.NightfallBegins);
        }

        static Triggerable NightfallListener(Transform logic, string name, NightFallEventArgs.EventType type)
        {
            GameObject go = Obj(name, logic, 0f, 0f, 0f);
            NightFallEventsListener listener = go.AddComponent<NightFallEventsListener>();
            listener.RequireEvent = type;
            listener.NotifyTriggerable = go.AddComponent<Triggerable>();
            listener.NotifyTriggerable.OneShot = false;
            return listener.NotifyTriggerable;
        }
    }
}
