// Event data published by the systems that keep a collection (actors, machines, cameras, objectives, views, ...).
using System;

namespace TalvaTix
{
    /// <summary>
    /// One event type per instance; factories fill only the fields that kind of event uses.
    /// </summary>
    public class CollectionEventArgs<T> : EventArgs
    {
        public enum EventType
        {
            Attached,
            Initialized,
            ItemAdded,
            ItemRemoved,
            CollectionChanged,
            Cleared
        }

        public EventType Event { get; private set; }
        public T TargetItem { get; private set; }
        /// <summary>
        /// The array given to the factory, not a copy, so later changes to it show through.
        /// </summary>
        public T[] Items { get; private set; }

        public static CollectionEventArgs<T> Attached(T[] items)
        {
            // TargetItem stays default(T), null for reference types, here and for
            // CollectionChanged.
            return new CollectionEventArgs<T> { Event = EventType.Attached, Items = items };
        }

        public static CollectionEventArgs<T> ItemAdded(T item, T[] items)
        {
            return new CollectionEventArgs<T> { Event = EventType.ItemAdded, TargetItem = item, Items = items };
        }

        public static CollectionEventArgs<T> ItemRemoved(T item, T[] items)
        {
            return new CollectionEventArgs<T> { Event = EventType.ItemRemoved, TargetItem = item, Items = items };
        }

        public static CollectionEventArgs<T> CollectionChanged(T[] items)
        {
            return new CollectionEventArgs<T> { Event = EventType.CollectionChanged, Items = items };
        }
    }
}
