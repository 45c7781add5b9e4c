// The eclipse clock on the map (and the aux screen): time left until nightfall, from the nightfall system it is given.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class EclipseMenuView : MenuView, IObserver<NightFallEventArgs>
    {
        public Text TimeText;

        NightFallSystem _target;

        /// <summary>
        /// Detaches from the old system first so this view never observes two at once; passing null
        /// just stops listening and leaves the text as it was.
        /// </summary>
        public void SetTarget(NightFallSystem target)
        {
            if (_target != null)
                _target.Detach(this);
            _target = target;
            if (_target != null)
                _target.Attach(this);
            UpdateTime();
        }

        public void UpdateTime()
        {
            if (_target == null || TimeText == null)
                return;

            if (_target.NightFallActive)
            {
                TimeText.text = "ECLIPSE";
                return;
            }
            // Rounded up and clamped at zero: e.g. 75.2 seconds left becomes 76 and shows 01:16,
            // and a negative time shows 00:00.
            int seconds = Mathf.Max(0, Mathf.CeilToInt(_target.UntilNightfall));
            TimeText.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }

        /// <summary>
        /// Redrawn every frame too, since the countdown changes between nightfall events.
        /// </summary>
        void Update()
        {
            UpdateTime();
        }

        public void HandleEvent(object sender, NightFallEventArgs args)
        {
            if (ApplicationQuitting)
                return;
            UpdateTime();
        }
    }
}
