// The touch library's input of one finger for one frame (from a Unity Touch, or the mouse standing in for finger 0).
using UnityEngine;

namespace PMobile.MultiTouch
{
    public class TouchInput
    {
        public int FingerId { get; set; }
        public TouchPhase Phase { get; set; }
        public Vector2 Position { get; set; }
    }
}
