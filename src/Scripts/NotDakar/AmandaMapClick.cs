namespace TalvaTix
{
    using UnityEngine;
    using PMobile.MultiTouch;
    using PMobile;

    /// <summary>
    /// Shows the Amanda game view when this element is tapped.
    /// </summary>
    public class AmandaMapClick : TouchableElement
    {
        public override void OnTapped(TouchTracker touch)
        {
            if (MendelTools.GameViewController.AmandaGameView != null)
            {
                MendelTools.GameViewController.AmandaGameView.ShowGameView();
            }

        }
    }
}
