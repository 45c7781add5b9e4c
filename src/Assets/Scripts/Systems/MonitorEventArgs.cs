/*
 * Defines the event data passed between monitor cameras, the monitor system and their observers:
 * an event type, the camera involved and, for sighting events, the actor seen. The properties have
 * private setters, so instances are filled only through the static factories. Each factory sets
 * the fields its event needs and leaves the rest null.
 */
using UnityEngine;
using System;

namespace TalvaTix
{
    public class MonitorEventArgs : EventArgs
    {
        public MonitorEventArgs() { }

        /// <summary>
        /// Every factory sets this; OnAttach, the first enum member, is also the default of a bare
        /// new instance.
        /// </summary>
        public MonitorEventArgs.EventType Event { get; private set; }
        /// <summary>
        /// Null on OnAttach events, the only factory that takes no camera.
        /// </summary>
        public MonitorCamera MonitorCamera { get; private set; }
        /// <summary>
        /// Set only by the four sighting and lost-sight factories, and null on every other event.
        /// </summary>
        public ActorController Actor { get; private set; }

        /// <summary>
        /// MonitorSystem passes every type except OnAttach on to its own observers, and answers
        /// MonitorSelected by selecting the camera it names.
        /// </summary>
        public enum EventType
        {
            OnAttach,
            MonitorSelected,
            MonitorDeselected,
            MonitorChanged,
            SightedAlien,
            SightedNPC,
            LostSightOfAlien,
            LostSightOfNPC,
            MonitorDisabled,
            MonitorEnabled,
            SaveDataApply,
            HighlightChanged
        }

        /// <summary>
        /// MonitorSystem answers this event by selecting the camera, unless it is already the
        /// selected one.
        /// </summary>
        public static MonitorEventArgs MonitorSelectedEvent(MonitorCamera monitorCamera)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.MonitorSelected
            };
            return newMonitorEvent;
        }

        public static MonitorEventArgs MonitorDeselectedEvent(MonitorCamera monitorCamera)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.MonitorDeselected
            };
            return newMonitorEvent;
        }

        /// <summary>
        /// MonitorSystem sends this at the end of SelectCamera, after the camera has been activated
        /// and told it was selected.
        /// </summary>
        public static MonitorEventArgs MonitorChanged(MonitorCamera monitorCamera)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.MonitorChanged
            };
            return newMonitorEvent;
        }

        /// <summary>
        /// Sighting and lost-sight events pair a camera with the actor it saw or lost; the actor is
        /// stored as given, including null.
        /// </summary>
        public static MonitorEventArgs AlienSighted(MonitorCamera monitorCamera, ActorController actor)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.SightedAlien,
                Actor = actor
            };
            return newMonitorEvent;
        }

        public static MonitorEventArgs LostSightOfAlien(MonitorCamera monitorCamera, ActorController actor)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.LostSightOfAlien,
                Actor = actor
            };
            return newMonitorEvent;
        }

        public static MonitorEventArgs NpcSighted(MonitorCamera monitorCamera, ActorController actor)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.SightedNPC,
                Actor = actor
            };
            return newMonitorEvent;
        }

        public static MonitorEventArgs LostSightOfNPC(MonitorCamera monitorCamera, ActorController actor)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                MonitorCamera = monitorCamera,
                Event = EventType.LostSightOfNPC,
                Actor = actor
            };
            return newMonitorEvent;
        }
        /// <summary>
        /// MonitorSystem sends this to a newly attached observer; it carries neither a camera nor
        /// an actor.
        /// </summary>
        public static MonitorEventArgs OnAttachedEvent()
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                Event = EventType.OnAttach
            };
            return newMonitorEvent;
        }

        public static MonitorEventArgs MonitorEnabled(MonitorCamera monitorCamera)
        {       
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                Event = EventType.MonitorEnabled,
                MonitorCamera = monitorCamera
            };
            return newMonitorEvent;       
        }
        /// <summary>
        /// Like the enable and disable events, this names only the camera and carries no highlight
        /// value of its own.
        /// </summary>
        public static MonitorEventArgs HighlightChanged(MonitorCamera monitorCamera)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                Event = EventType.HighlightChanged,
                MonitorCamera = monitorCamera
            };
            return newMonitorEvent;
        }
        public static MonitorEventArgs MonitorDisabled(MonitorCamera monitorCamera)
        {
            MonitorEventArgs newMonitorEvent = new MonitorEventArgs()
            {
                Event = EventType.MonitorDisabled,
                MonitorCamera = monitorCamera
            };
            return newMonitorEvent;
        }
        /// <summary>
        /// Names the camera whose saved state is being applied; the saved data itself is not part
        /// of the event.
        /// </summary>
        public static MonitorEventArgs SaveDataApply(MonitorCamera monitorCamera)
        {
            MonitorEventArgs newMonitorEventArgs = new MonitorEventArgs()
            {
                Event = EventType.SaveDataApply,
                MonitorCamera = monitorCamera
            };
            return newMonitorEventArgs;
        }

    }
}
