/*
 * Carries a snapshot of the nightfall timer with each nightfall event: elapsed time in seconds and
 * as a TimeSpan, the remaining time, and whether darkness is active. Every factory builds on
 * CreateFromTimer and then sets the event type and the nightfall flag.
 */
using System;

using TalvaTix.Utilities;

namespace TalvaTix
{
    public class NightFallEventArgs : EventArgs
    {
        public NightFallEventArgs() { }

        public EventType Event { get; private set; }
        public TimeSpan ElapsedTimeSpan { get; private set; }
        public float ElapsedTime { get; private set; }
        public TickTimer Timer { get; private set; }

        /// <summary>
        /// Is it dark time (nightfall) right now
        /// </summary>
        public bool NightfallActive { get; set; }
        /// <summary>
        /// Seconds left on the whole timer, which in NightFallSystem covers daylight and nightfall
        /// together, not the time until nightfall.
        /// </summary>
        public float Remaining { get; private set; }

        /// <summary>
        /// Copies the timer's float values at the moment of the call, so the event does not change
        /// as the timer keeps ticking.
        /// </summary>
        private static NightFallEventArgs CreateFromTimer(TickTimer timer)
        {
            NightFallEventArgs newTimerEvent = new NightFallEventArgs()
            {
                ElapsedTimeSpan = TimeSpan.FromSeconds(timer.Elapsed),
                ElapsedTime = timer.Elapsed,
                Remaining = timer.Remaining
            };
            return newTimerEvent;
        }
        /// <summary>
        /// Unlike the other factories, this takes the nightfall flag from the caller, so an
        /// observer that attaches late learns whether it is already dark.
        /// </summary>
        public static NightFallEventArgs OnAttachEvent(TickTimer timer, bool nightfallActive)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.NightfallActive = nightfallActive;
            events.Event = EventType.Attach;
            return events;
        }

        public static NightFallEventArgs DayStarts(TickTimer timer)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.NightfallActive = false;
            events.Event = EventType.DayStarts;
            return events;
        }

        public static NightFallEventArgs NightfallBegins(TickTimer timer)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.NightfallActive = true;
            events.Event = EventType.NightfallBegins;
            return events;
        }

        /// <summary>
        /// NOTE: not triggered if we loop daynfall
        /// </summary>
        public static NightFallEventArgs NightfallEnds(TickTimer timer)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.Event = EventType.NightfallEnds;
            events.NightfallActive = true;
            return events;
        }
        /// <summary>
        /// Doesn't really work right now
        /// </summary>
        public static NightFallEventArgs Paused(TickTimer timer)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.NightfallActive = false;
            events.Event = EventType.Paused;
            return events;
        }
        /// <summary>
        /// Doesn't really work right now
        /// </summary>
        public static NightFallEventArgs Resumed(TickTimer timer)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.Event = EventType.Resumed;
            events.NightfallActive = false;
            return events;
        }
        /// <summary>
        /// The caller picks the type. NightFallSystem sends each threshold crossing twice: once as
        /// the general TimeLeftWarning and once as its specific Remaining or Distortion type.
        /// </summary>
        public static NightFallEventArgs TimeLeftWarning(
            TickTimer timer,
            NightFallEventArgs.EventType warningType)
        {
            NightFallEventArgs events = CreateFromTimer(timer);
            events.NightfallActive = false;
            events.Event = warningType;
            return events;
        }

        /// <summary>
        /// Attach is fixed at 0, so it is also the default of a new instance. The Remaining and
        /// Distortion members name the specific warnings that come with TimeLeftWarning events.
        /// </summary>
        public enum EventType
        {
            Attach = 0,
            DayStarts,
            NightfallBegins,
            NightfallEnds,
            Paused,
            Resumed,
            TimeLeftWarning,
            Remaining5m,
            Remaining2m,
            Remaining1m,
            Remaining30s,
            Remaining15s,
            Distortion,
        }
    }
}
