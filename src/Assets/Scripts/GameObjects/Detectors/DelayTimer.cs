// A level-logic timer: once started it counts down Delay seconds of play and then triggers its Triggerable; it can be paused or stopped (saved as DelayTimerData).
using UnityEngine;
using TalvaTix.SaveData;

namespace TalvaTix
{
    public class DelayTimer : ExtendedBehavior
    {
        public float Delay = 5f;
        [Tooltip("Triggerable to notify when the time is up")]
        public Triggerable NotifyTriggerable;

        public bool Running { get; private set; }
        public float Remaining { get; private set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Only timers with a GUID are registered, so a timer without one is not tracked by the
            // behavior register.
            if (!string.IsNullOrEmpty(GUID))
            {
                BehaviorRegister.RegisterDelayTimer(this);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Deregistration is skipped while quitting or when the register tool no longer exists.
            if (!ApplicationQuitting && !string.IsNullOrEmpty(GUID) && MendelTools.ContainsTool(MendelTools.GameTools.ExtendedBehaviorRegister))
            {
                BehaviorRegister.DeregisterDelayTimer(this);
            }
        }

        public void StartTimer()
        {
            // A new countdown starts only when not running and nothing is left: with Delay 5 and a
            // pause at 2.3 it resumes from 2.3, a running timer keeps its time, and after
            // StopTimer it restarts from 5.
            if (!Running && Remaining <= 0f)
            {
                Remaining = Delay;
            }
            Running = true;
            Debug.Log(LogText.Triggerable(name + " timer started, " + Remaining.ToString("0.0") + "s left"), this);
        }

        public void PauseTimer()
        {
            Running = false;
            Debug.Log(LogText.Triggerable(name + " timer paused, " + Remaining.ToString("0.0") + "s left"), this);
        }

        public void StopTimer()
        {
            Running = false;
            Remaining = 0f;
            Debug.Log(LogText.Triggerable(name + " timer stopped"), this);
        }

        private void Update()
        {
            // No time passes while paused or outside an active play session; Time.deltaTime
            // follows the time scale.
            if (!Running || PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }
            Remaining -= Time.deltaTime;
            // Overshoot is clamped: 0.01 left minus a 0.016 frame gives -0.006, stored as 0;
            // Running turns false first, so the Triggerable is notified once.
            if (Remaining <= 0f)
            {
                Remaining = 0f;
                Running = false;
                Debug.Log(LogText.Triggerable(name + " timer done"), this);
                if (NotifyTriggerable != null)
                {
                    NotifyTriggerable.Trigger();
                }
            }
        }

        public void ApplySavedData(DelayTimerData data)
        {
            // Restores state without logging or notifying; a restored running timer resumes
            // counting on the next Update.
            Running = data.Running;
            Remaining = data.Remaining;
        }
    }
}
