// The touch library's tracker of one finger from touch-down to touch-up: positions, deltas, time and whether it still counts as a tap.
using UnityEngine;

namespace PMobile.MultiTouch
{
    public class TouchTracker
    {
        // A tap is short and stays put (distance as a fraction of the screen).
        public const float TAP_MAX_TIME = 0.5f;
        public const float TAP_MAX_DISTANCE = 0.03f;

        /// <summary>
        /// Uses realtimeSinceStartup, so the tap time is not affected by the time scale.
        /// </summary>
        float _startTime;

        public int FingerId { get; private set; }
        public TouchPhase Phase { get; private set; }
        /// <summary>
        /// This turns false after Ended, Canceled or Kill. Control then ignores every input for
        /// this tracker except Began.
        /// </summary>
        public bool Alive { get; private set; }
        /// <summary>
        /// Starts true in SetTouch. Once cleared, it stays false until the next SetTouch.
        /// </summary>
        public bool ValidTap { get; private set; }
        public Vector2 StartPosition { get; private set; }
        public Vector2 Position { get; private set; }
        public Vector2 PositionDelta { get; private set; }

        public Vector2 PositionDeltaFromStart { get { return Position - StartPosition; } }
        public Vector2 ScaledPositionDelta { get { return Control.ScaleToScreen(PositionDelta); } }
        public float TimeFromStart { get { return Time.realtimeSinceStartup - _startTime; } }

        public void SetTouch(TouchInput input)
        {
            FingerId = input.FingerId;
            Phase = input.Phase;
            StartPosition = input.Position;
            Position = input.Position;
            PositionDelta = Vector2.zero;
            _startTime = Time.realtimeSinceStartup;
            // A touch that begins already ended or canceled is dead at once.
            Alive = input.Phase != TouchPhase.Ended && input.Phase != TouchPhase.Canceled;
            ValidTap = true;
        }

        public void Update(TouchInput input)
        {
            // The delta is taken before Position is overwritten, so it is the movement since the
            // last update.
            PositionDelta = input.Position - Position;
            Position = input.Position;
            Phase = input.Phase;
            // Example: a touch held 0.6 s, or moved 40 pixels on a 1000-wide screen (0.04), stops
            // being a tap. The check runs only on updates, so a lone Began remains a tap.
            if (TimeFromStart > TAP_MAX_TIME || Control.ScaleToScreen(PositionDeltaFromStart).magnitude > TAP_MAX_DISTANCE)
            {
                ValidTap = false;
            }
            if (Phase == TouchPhase.Ended || Phase == TouchPhase.Canceled)
            {
                Alive = false;
            }
        }

        public void Kill()
        {
            Alive = false;
        }
    }
}
