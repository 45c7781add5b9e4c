/*
 * Wraps dialog player notifications in EventArgs objects built through static factory methods, one
 * per EventType value, because every property setter is private. Each factory sets Event and only
 * the data that kind of event carries, leaving the other properties null.
 */
using System;
using Articy.Pelvebex;

namespace TalvaTix
{
    public class DialogPlayerEventArgs : EventArgs
    {
        public enum EventType
        {
            Attached,
            DialogStart,   // dialog started
            DialogEnd,     // dialog reached a termination point (loop)
            DialogStopped, // dialog player was stopped by something or we ended dialog early
            DialogProgress, // dialog reached a fragment (used to start normal AIs)
        }

        // event type
        public EventType Event { get; private set; }

        /// <summary>
        /// The dialogue the event concerns; it stays null for Attached events.
        /// </summary>
        public DialoguePlayData PlayData { get; private set; }

        // fragment we just reached
        public DialogueFragment Fragment { get; private set; }


        /// <summary>
        /// The only event kind built with neither PlayData nor Fragment.
        /// </summary>
        public static DialogPlayerEventArgs Attach()
        {
            var args = new DialogPlayerEventArgs
            {
                Event = EventType.Attached
            };
            return args;
        }

        public static DialogPlayerEventArgs DialogStart(DialoguePlayData dialogue)
        {
            var args = new DialogPlayerEventArgs
            {
                Event = EventType.DialogStart,
                PlayData = dialogue
            };
            return args;
        }

        public static DialogPlayerEventArgs DialogEnd(DialoguePlayData dialogue)
        {
            var args = new DialogPlayerEventArgs
            {
                Event = EventType.DialogEnd,
                PlayData = dialogue
            };
            return args;
        }

        public static DialogPlayerEventArgs DialogStopped(DialoguePlayData dialogue)
        {
            var args = new DialogPlayerEventArgs
            {
                Event = EventType.DialogStopped,
                PlayData = dialogue
            };
            return args;
        }

        /// <summary>
        /// The only factory that sets Fragment, so listeners find a fragment only on DialogProgress
        /// events; on every other kind it stays null.
        /// </summary>
        public static DialogPlayerEventArgs DialogProgress(DialoguePlayData dialogue, DialogueFragment fragment)
        {
            var args = new DialogPlayerEventArgs
            {
                Event = EventType.DialogProgress,
                PlayData = dialogue,
                Fragment = fragment
            };
            return args;
        }

    }
}
