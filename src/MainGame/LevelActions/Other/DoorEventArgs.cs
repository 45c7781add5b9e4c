/*
 * Carries one door notification: what happened, which door state is reported with it, and, for
 * StateChanged only, whether the change skipped animation. The properties have private setters, so
 * the static factories are the only way to build an instance, and each factory fixes the values it
 * reports.
 */
using System;
using UnityEngine;


namespace TalvaTix
{
	public class DoorEventArgs : EventArgs
	{
		/// <summary>
		/// StateChanged is the general event. BaseDoor raises it after each specific transition
		/// event and on its own for instant state changes.
		/// </summary>
		public enum EventType
		{
			OnAttached,
			DoorOpening,
			DoorOpen,
			DoorClosing,
			DoorClosed,
            DoorLocked,
		    DoorLocking,
            DoorUnlocking,
		    DoorUnlocked,
		    Initialized,
		    StateChanged,
		}
		public EventType Event { get; private set; }
	    public DoorState DoorState { get; private set; }
	    /// <summary>
	    /// Only StateChanged sets this. Every other factory leaves it false.
	    /// </summary>
	    public bool Instant { get; private set; }

		/// <summary>
		/// OnAttached and Initialized report the state passed in. The other factories below report
		/// a fixed state instead.
		/// </summary>
		public static DoorEventArgs OnAttachEvent(DoorState currentState)
        {
		    var args = new DoorEventArgs() { Event = EventType.OnAttached, DoorState = currentState};
		    return args;
        }	
		/// <summary>
		/// Fixed states: opening and open report Open. Closing and closed report Closed. Locking,
		/// locked and unlocking report Locked. Unlocked reports Closed.
		/// </summary>
		public static DoorEventArgs DoorOpeningEvent()
        {
		    var args = new DoorEventArgs() {Event = EventType.DoorOpening, DoorState = DoorState.Open};
		    return args;
        }		
		public static DoorEventArgs DoorOpenEvent()
        {
		    var args = new DoorEventArgs() { Event = EventType.DoorOpen, DoorState = DoorState.Open};
		    return args;
        }			
		public static DoorEventArgs DoorClosingEvent()
        {
		    var args = new DoorEventArgs() { Event = EventType.DoorClosing, DoorState = DoorState.Closed};
		    return args;
        }	
		public static DoorEventArgs DoorClosed()
        {
		    var args = new DoorEventArgs() { Event = EventType.DoorClosed, DoorState = DoorState.Closed};
		    return args;
        }	
		public static DoorEventArgs DoorLocked()
        {
		    var args = new DoorEventArgs() {Event = EventType.DoorLocked, DoorState = DoorState.Locked};
		    return args;
        }	
		public static DoorEventArgs DoorLocking()
        {
		    var args = new DoorEventArgs() {Event = EventType.DoorLocking, DoorState = DoorState.Locked};
		    return args;
        }		
		public static DoorEventArgs DoorUnlocking()
        {
		    var args = new DoorEventArgs() {Event = EventType.DoorUnlocking, DoorState = DoorState.Locked};
		    return args;
        }		
		public static DoorEventArgs DoorUnlocked()
        {
		    var args = new DoorEventArgs() {Event = EventType.DoorUnlocked, DoorState = DoorState.Closed};
		    return args;
        }			
		public static DoorEventArgs Initialized(DoorState currentState)
        {
		    var args = new DoorEventArgs() {Event = EventType.Initialized, DoorState = currentState};
		    return args;
        }		
		public static DoorEventArgs StateChanged(DoorState currentState, bool instant = false)
        {
		    var args = new DoorEventArgs() {Event = EventType.StateChanged, DoorState = currentState, Instant = instant};
		    return args;
        }
	}
}
