// A world object the player can touch (layer TOUCH_ELEMENT / TOUCH_NPC): the control states pass it touch begin and end; a short touch that stays put is a tap.
using PMobile.MultiTouch;

namespace TalvaTix
{
    public class TouchableElement : ExtendedBehavior
    {
        public bool Interactable = true;

        public bool Touched { get; private set; }

        public virtual void OnTouchBegin(TouchTracker touch)
        {
            Touched = true;
        }

        public virtual void OnTouchEnd(TouchTracker touch)
        {
            bool tapped = Touched && touch.ValidTap;
            Touched = false;
            if (tapped)
            {
                OnTapped(touch);
            }
        }

        // What a tap does is up to the element.
        public virtual void OnTapped(TouchTracker touch) { }
    }
}
