/*
 * Event arguments for menu view notifications, built only through the static factories, each of
 * which returns a new instance with one event type set. MenuView raises Attach, Visible and
 * Hidden.
 */
using System;

namespace TalvaTix.UI
{
	public class MenuViewEventArgs : EventArgs
	{
		public enum EventType
		{
			Attach = 0,
			Showing = 1,
			Visible = 2,
			Hiding = 3,
			Hidden = 4,
		}

		/// <summary>
		/// The setter is private, so the event type is fixed once a factory creates the instance.
		/// </summary>
		public EventType Event { get; private set; }

		public static MenuViewEventArgs Attach()
		{
			return new MenuViewEventArgs() { Event = EventType.Attach };
		}

		public static MenuViewEventArgs Showing()
		{
			return new MenuViewEventArgs() { Event = EventType.Showing };
		}

		public static MenuViewEventArgs Visible()
		{
			return new MenuViewEventArgs() { Event = EventType.Visible };
		}

		public static MenuViewEventArgs Hiding()
		{
			return new MenuViewEventArgs() { Event = EventType.Hiding };
		}

		public static MenuViewEventArgs Hidden()
		{
			return new MenuViewEventArgs() { Event = EventType.Hidden };
		}
	}
}
