/*
 * Runs a day and nightfall cycle on one countdown timer that spans daylight plus nightfall, and
 * tells observers about each phase and about time-left warnings. StartDay starts the timer, either
 * fresh or from a remaining time stored by OnSaveDataApplied. Update then ticks it each frame of
 * an in-progress session and calls NightFallBegins once the daylight share is used up. When the
 * timer runs out, it either starts a new day or ends the game with a blackout. Each warning fires
 * once as the time until nightfall drops below its threshold.
 */
using System;
using System.Collections.Generic;

using TalvaTix.Audio;
using UnityEngine;

using TalvaTix.Utilities;

namespace TalvaTix
{
    public class NightFallSystem : ExtendedBehavior, ISubject<NightFallEventArgs>
    {
        /// <summary>
        /// Observers of nightfall events; Attach subscribes each one once and sends it the current
        /// timer state.
        /// </summary>
        EventHandler<NightFallEventArgs> handler;

        private TickTimer _timer = new TickTimer();
        public TickTimer _sparseupdate = new TickTimer();

        public float DaylightDuration
        {
            get { return MendelTools.GlobalGameSettings.DaylightDuration; }
        }

        public float NightfallDuration
        {
            get { return MendelTools.GlobalGameSettings.BlackoutDuration; }
        }

        /// <summary>
        /// While this is set, Update neither ticks the timer nor checks warnings.
        /// </summary>
        public bool Paused { get; private set; }

        public void SetPaused(bool value)
        {
            Debug.Log(LogText.Gameplay("NIGHTFALL PAUSED " + value));
            Paused = value;
        }

        // Detect soundtrigger need some information
        public bool NightFallActive { get; private set; }

        public List<TimeLeftWarning> warnings = new List<TimeLeftWarning>();

        /// <summary>
        /// Time left before darkness, taken from the whole timer. Example: daylight 600 and
        /// nightfall 60 start the timer at 660, so with 100 remaining this returns 40. Once
        /// remaining falls below 60 the result is negative, which is what Update tests to begin
        /// nightfall. During nightfall it returns 0.
        /// </summary>
        public float UntilNightfall
        {
            get
            {
                if (!NightFallActive)
                {
                    return _timer.Remaining - NightfallDuration;
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool RestartDayAfterNightfall
        {
            get { return MendelTools.GlobalGameSettings.RestartDayAfterNightfall; }
        }

        public TickTimer Timer
        {
            get { return _timer; }
        }

        /// <summary>
        /// Remaining time restored from save data; -1, or any value not above zero, makes StartDay
        /// start a fresh run.
        /// </summary>
        private float _savedTime = -1;

        /// <summary>
        /// Thresholds count seconds before nightfall, not before the timer ends. Each call appends,
        /// so a second Initialize would send every warning twice.
        /// </summary>
        public override void Initialize()
        {
            warnings.Add(new TimeLeftWarning(15, NightFallEventArgs.EventType.Remaining15s));
            warnings.Add(new TimeLeftWarning(30, NightFallEventArgs.EventType.Remaining30s));
            warnings.Add(new TimeLeftWarning(60, NightFallEventArgs.EventType.Remaining1m));
            warnings.Add(new TimeLeftWarning(120, NightFallEventArgs.EventType.Remaining2m));
            warnings.Add(new TimeLeftWarning(5, NightFallEventArgs.EventType.Distortion));
            warnings.Add(new TimeLeftWarning(65, NightFallEventArgs.EventType.Distortion));
            warnings.Add(new TimeLeftWarning(305, NightFallEventArgs.EventType.Distortion));
            MendelTools.DebugConsole.AddCommand("SetNightfallTime", DebugSetNightfallTime);
            MendelTools.DebugConsole.AddCommand("Nightfall", DebugSetNightfallTime);
            Initialized = true;
        }

        /// <summary>
        /// The second argument is the number of seconds until nightfall; the nightfall share is
        /// added because the timer spans both phases. Example: Nightfall 30 with a nightfall
        /// duration of 60 sets 90 remaining, so UntilNightfall reads 30. Input that does not parse
        /// is ignored without a message.
        /// </summary>
        private void DebugSetNightfallTime(string[] arg)
        {
            float time;
            if (arg != null && arg.Length > 1 && Single.TryParse(arg[1], out time))
            {
                Timer.SetRemaining(time + NightfallDuration);
                MendelTools.DebugConsole.AddMessage("Nightfall set to: " + time);
            }

        }

        public void OnSessionRestart()
        {
            // reset nightfall to "zero" to ensure we don't keep the last time
            Timer.Reset();
        }

        /// <summary>
        /// Only stored here; the next StartDay uses it and sets it back to -1.
        /// </summary>
        public void OnSaveDataApplied(float savedRemaining)
        {
            _savedTime = savedRemaining;
        }

        public void StartDay()
        {
            // Always call "SetPaused & NightFallActive" first to fix NIGHTFALL not playing after lose vs winning
            SetPaused(false);
            NightFallActive = false;

            // Example: a saved 160 with a nightfall duration of 60 gives an UntilNightfall of 100.
            // The 120 and 305 warnings are then marked done, while the lower ones stay pending.
            if (_savedTime > 0)
            {
                Timer.Start(_savedTime);

                // go through all warnings, comparing against time left and disabling the ones we're past
                for (int i = 0; i < warnings.Count; i++)
                {
                    if (UntilNightfall < warnings[i].Time)
                    {
                        warnings[i].Done = true;
                    }
                    else
                    {
                        warnings[i].Done = false;
                    }
                }
                _savedTime = -1;
            }
            else
            {
                // A fresh day runs daylight and nightfall on the same timer, and every warning is
                // armed again.
                Timer.Start(DaylightDuration + NightfallDuration);

                // reset all warnings as we're starting a fresh run
                for (int i = 0; i < warnings.Count; i++)
                {
                    warnings[i].Done = false;
                }
            }
            Debug.Log(LogText.Gameplay("Day begins! seconds to nightfall: " + UntilNightfall));
            if (handler != null)
            {
                handler(this, NightFallEventArgs.DayStarts(Timer));
            }
        }

        /// <summary>
        /// Update calls this only while NightFallActive is false, so it fires once per cycle;
        /// setting the flag also makes UntilNightfall return 0 from here on.
        /// </summary>
        public void NightFallBegins()
        {
            NightFallActive = true;
            if (RestartDayAfterNightfall)
            {
                Debug.Log(LogText.Gameplay("Nightfall begins! seconds untill daybreak " + _timer.Remaining));
            }
            else
            {
                Debug.Log(LogText.Gameplay("Nightfall begins! Game Over"));
            }

            if (handler != null)
            {
                handler(this, NightFallEventArgs.NightfallBegins(Timer));
            }
        }

        public void NightFallEnds()
        {
            NightFallActive = true;
            Debug.Log(LogText.Gameplay("Nightfall ends."));
            if (handler != null)
            {
                handler(this, NightFallEventArgs.NightfallEnds(Timer));
            }
        }

        /// <summary>
        /// Nothing advances outside an in-progress session or while paused.
        /// </summary>
        private void Update()
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }

            if (Timer.Running)
            {
                if (Paused)
                {
                    return;
                }
                // When the timer runs out with RestartDayAfterNightfall set, NightFallEnds is sent
                // and StartDay begins a fresh cycle, which arms the warnings again. Otherwise the
                // timer is reset and the session ends in a blackout game over.
                if (Timer.Tick(Time.deltaTime))
                {
                    if (RestartDayAfterNightfall)
                    {
                        NightFallEnds();
                        StartDay();
                    }
                    else
                    {
                        Timer.Reset();
                        MendelTools.PlaySession.SetGameOver(GameOverType.Blackout);
                    }
                }
                else
                {
                    if (!NightFallActive && UntilNightfall < 0)
                    {
                        NightFallBegins();
                    }
                }

                // Checked every frame after the tick. Each warning fires once when UntilNightfall
                // drops below its threshold, then stays done until StartDay arms it again. If one
                // frame crosses several thresholds, they all fire that frame, the last-added
                // first.
                for (int i = warnings.Count - 1; i >= 0; i--)
                {
                    if (!warnings[i].Done && UntilNightfall < warnings[i].Time)
                    {
                        warnings[i].Done = true;
                        if (handler != null)
                        {
                            handler(this, NightFallEventArgs.TimeLeftWarning(Timer, NightFallEventArgs.EventType.TimeLeftWarning));
                        }

                        // send granulated warning event
                        if (handler != null)
                        {
                            handler(this, NightFallEventArgs.TimeLeftWarning(Timer, warnings[i].WarningType));
                        }

                    }
                }

            }
        }

        /// <summary>
        /// The observer is sent the timer state and NightFallActive right away, so it can show the
        /// current phase without waiting.
        /// </summary>
        public void Attach(IObserver<NightFallEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, NightFallEventArgs.OnAttachEvent(_timer, NightFallActive));
        }

        public void Detach(IObserver<NightFallEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        /// <summary>
        /// Holds one threshold in seconds before nightfall, the specific event type to send, and
        /// whether it has fired in the current cycle.
        /// </summary>
        public class TimeLeftWarning
        {
            public NightFallEventArgs.EventType WarningType;
            public float Time;
            public bool Done;

            public TimeLeftWarning(
                float seconds,
                NightFallEventArgs.EventType warningType)
            {
                Time = seconds;
                Done = false;
                WarningType = warningType;
            }
        }
    }
}
