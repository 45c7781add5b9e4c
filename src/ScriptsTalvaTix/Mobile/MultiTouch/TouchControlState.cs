// The touch library's control state: what a view does with the touches; TouchControls passes each tracker's events to the current state.
using UnityEngine;

namespace PMobile.MultiTouch
{
    public class TouchControlState
    {
        public TouchControls Controls { get; private set; }

        public virtual void Enter(TouchControls controls)
        {
            Controls = controls;
        }

        public virtual void Exit()
        {
            Controls = null;
        }

        // Hooks for the states; the base state ignores the event.
        public virtual void OnControlUpdate() { }
        public virtual void OnTouchBegin(TouchTracker touch) { }
        public virtual void OnTouchMoved(TouchTracker touch) { }
        public virtual void OnTouchStationary(TouchTracker touch) { }
        public virtual void OnTouchEnd(TouchTracker touch) { }
        public virtual void OnTouchUpdate(TouchTracker touch) { }
        public virtual void OnSwipe(TouchTracker touch) { }
        public virtual void OnPinch(float pinchDelta) { }

        public Vector2 ScaleToScreen(Vector2 value)
        {
            return Control.ScaleToScreen(value);
        }
    }
}
