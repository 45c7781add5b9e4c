// The touch library's input state: this frame's touches (or the mouse when emulating) turned into one tracker per finger.
using System.Collections.Generic;
using UnityEngine;

namespace PMobile.MultiTouch
{
    public static class Control
    {
        /// <summary>
        /// When true, the left mouse button stands in for finger 0 in frames where the device
        /// reports no touches.
        /// </summary>
        public static bool EmulateTouches = true;

        /// <summary>
        /// Trackers persist across frames and are reused by finger id. The list only grows.
        /// </summary>
        static List<TouchTracker> _trackers = new List<TouchTracker>();
        /// <summary>
        /// This list is reused and returned by UpdateTrackers, so callers must read it before the
        /// next call.
        /// </summary>
        static List<TouchTracker> _updated = new List<TouchTracker>();
        static List<TouchInput> _inputs = new List<TouchInput>();

        // Indexed by finger id.
        public static List<TouchTracker> Trackers { get { return _trackers; } }

        public static int AliveTouchTrackerCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < _trackers.Count; i++)
                {
                    if (_trackers[i].Alive)
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Turns pixels into fractions of the screen. Example: on a 1000x500 screen, (100, 50)
        /// becomes (0.1, 0.1).
        /// </summary>
        public static Vector2 ScaleToScreen(Vector2 value)
        {
            return new Vector2(value.x / Screen.width, value.y / Screen.height);
        }

        public static TouchInput CreateMouseTouch(int fingerId, TouchPhase phase)
        {
            Vector3 mouse = Input.mousePosition;
            return new TouchInput { FingerId = fingerId, Phase = phase, Position = new Vector2(mouse.x, mouse.y) };
        }

        /// <summary>
        /// Trackers are marked dead but not removed, so later Moved or Ended input for those
        /// fingers is dropped until a new Began.
        /// </summary>
        public static void ClearTouches()
        {
            for (int i = 0; i < _trackers.Count; i++)
            {
                _trackers[i].Kill();
            }
        }

        /// <summary>
        /// Reads this frame's input into the trackers and returns the trackers that got input.
        /// </summary>
        public static List<TouchTracker> UpdateTrackers()
        {
            _inputs.Clear();
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                _inputs.Add(new TouchInput { FingerId = touches[i].fingerId, Phase = touches[i].phase, Position = touches[i].position });
            }
            // Emulation runs only in frames with no real touches. Button down and button up map to
            // Began and Ended.
            if (touches.Length == 0 && EmulateTouches)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    _inputs.Add(CreateMouseTouch(0, TouchPhase.Began));
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    _inputs.Add(CreateMouseTouch(0, TouchPhase.Ended));
                }
                else if (Input.GetMouseButton(0) && _trackers.Count > 0)
                {
                    TouchInput mouse = CreateMouseTouch(0, TouchPhase.Moved);
                    if (mouse.Position == _trackers[0].Position)
                        mouse.Phase = TouchPhase.Stationary;
                    _inputs.Add(mouse);
                }
            }

            _updated.Clear();
            for (int i = 0; i < _inputs.Count; i++)
            {
                TouchInput input = _inputs[i];
                // Grows the list until the finger id is a valid index. Example: finger id 3 with
                // two trackers adds two new trackers.
                while (_trackers.Count <= input.FingerId)
                {
                    _trackers.Add(new TouchTracker());
                }
                TouchTracker tracker = _trackers[input.FingerId];
                // Began always restarts the tracker. Any other phase updates only a live tracker,
                // and input for a dead tracker is dropped and left out of the returned list.
                if (input.Phase == TouchPhase.Began)
                {
                    tracker.SetTouch(input);
                }
                else if (tracker.Alive)
                {
                    tracker.Update(input);
                }
                else
                {
                    continue;
                }
                _updated.Add(tracker);
            }
            return _updated;
        }
    }
}
