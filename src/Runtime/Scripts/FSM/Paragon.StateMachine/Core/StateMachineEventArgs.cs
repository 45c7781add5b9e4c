/*
 * Builds the event payloads that a state machine hands to its listeners. Each static factory pairs
 * one EventType with the state involved. Both properties have private setters, so these factories
 * are the only way to give an instance values other than the defaults.
 */
using System;
using UnityEngine;

namespace TalvaTix.FSM
{
    public class StateMachineEventArgs : EventArgs
    {
        public StateMachineEventArgs()
        {
        }

        public enum EventType
        {
            Attach,
            StateChanged,
            StateExit,
        }

        public EventType Event
        {
            get;
            private set;
        }

        public BaseState CurrentState
        {
            get;
            private set;
        }

        //State Event Calls
        public static StateMachineEventArgs OnAttachEvent(BaseState currentState)
        {
            StateMachineEventArgs args = new StateMachineEventArgs { Event = EventType.Attach, CurrentState= currentState };
            return args;
        }

        public static StateMachineEventArgs StateChanged(BaseState currentState)
        {
            StateMachineEventArgs args = new StateMachineEventArgs { Event = EventType.StateChanged, CurrentState = currentState };
            return args;
        }

        /// <summary>
        /// For StateExit, CurrentState holds the state being left, not the state being entered.
        /// </summary>
        public static StateMachineEventArgs StateExited(BaseState previousState)
        {
            StateMachineEventArgs args = new StateMachineEventArgs { Event = EventType.StateExit, CurrentState = previousState };
            return args;
        }
    }
}
