// The touch library's controller: each frame it reads the trackers and sends begin/move/end, swipe and pinch to the current control state.
using System.Collections.Generic;
using TalvaTix;
using UnityEngine;

namespace PMobile.MultiTouch
{
    public class TouchControls : ExtendedBehavior
    {
        // Fraction of the screen a touch must travel to count as a swipe.
        public float SwipeDistance = 0.1f;
        // Pixels of pinch that one step of the mouse wheel stands for.
        public float MouseWheelPinch = 10f;

        /// <summary>
        /// -1 means there is no previous two-finger distance, so the first frame with two fingers
        /// only records one.
        /// </summary>
        float _lastPinchDistance = -1f;
        List<TouchTracker> _alive = new List<TouchTracker>();

        public TouchControlState CurrentState { get; private set; }

        /// <summary>
        /// Switching clears every tracker and the pinch baseline, so touches started under the old
        /// state never reach the new one.
        /// </summary>
        public void SetState(TouchControlState state)
        {
            if (state == CurrentState)
                return;
            if (CurrentState != null)
                CurrentState.Exit();
            Control.ClearTouches();
            _lastPinchDistance = -1f;
            CurrentState = state;
            if (CurrentState != null)
                CurrentState.Enter(this);
        }

        protected virtual void Update()
        {
            // Trackers are read before the null check, so they stay current even while no state is
            // set.
            List<TouchTracker> touched = Control.UpdateTrackers();
            TouchControlState state = CurrentState;
            if (state == null)
                return;

            state.OnControlUpdate();
            // The loop stops once a handler changes the state, so the new state never gets the
            // rest of this frame's events.
            for (int i = 0; i < touched.Count && state == CurrentState; i++)
            {
                TouchTracker touch = touched[i];
                switch (touch.Phase)
                {
                    case TouchPhase.Began:
                        state.OnTouchBegin(touch);
                        break;
                    case TouchPhase.Moved:
                        state.OnTouchMoved(touch);
                        // The swipe check runs on every Moved frame, so OnSwipe repeats while the
                        // finger stays past the threshold. Example: SwipeDistance 0.1 on a
                        // 1000x500 screen means more than 100 pixels across or 50 pixels up.
                        if (state == CurrentState && Control.ScaleToScreen(touch.PositionDeltaFromStart).magnitude > SwipeDistance)
                            state.OnSwipe(touch);
                        break;
                    case TouchPhase.Stationary:
                        state.OnTouchStationary(touch);
                        break;
                    // Ended and Canceled both go to OnTouchEnd.
                    default:
                        state.OnTouchEnd(touch);
                        break;
                }
            }

            _alive.Clear();
            for (int i = 0; i < Control.Trackers.Count; i++)
            {
                if (Control.Trackers[i].Alive)
                    _alive.Add(Control.Trackers[i]);
            }
            for (int i = 0; i < _alive.Count && state == CurrentState; i++)
            {
                state.OnTouchUpdate(_alive[i]);
            }
            if (state != CurrentState)
                return;

            // Two fingers coming together give a positive pinch, as does the wheel turned back.
            if (_alive.Count == 2)
            {
                // Example: fingers 200 pixels apart last frame and 150 pixels now give
                // OnPinch(50).
                float distance = Vector2.Distance(_alive[0].Position, _alive[1].Position);
                if (_lastPinchDistance >= 0f && distance != _lastPinchDistance)
                    state.OnPinch(_lastPinchDistance - distance);
                _lastPinchDistance = distance;
            }
            else
            {
                // Any finger count other than two resets the baseline.
                _lastPinchDistance = -1f;
            }
            // The wheel counts whatever the number of fingers. Example: a wheel step of 1 with
            // MouseWheelPinch 10 gives OnPinch(-10).
            float wheel = Input.mouseScrollDelta.y;
            if (wheel != 0f)
                state.OnPinch(-wheel * MouseWheelPinch);
        }
    }
}
