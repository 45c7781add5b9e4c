// The heart-rate readout of a crew member's PDT slot: follows the NPC's heart-rate events (with the danger level as well when the debug extra is on).
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix
{
    public class BPMVisualizer : MonoBehaviour, IObserver<HeartRateEventArgs>
    {
        /// <summary>
        /// Static, so the danger readout switches for every visualizer at once; each one only shows
        /// the change on its next text refresh.
        /// </summary>
        public static bool doDrawExtraStuff = false;

        public Text BPMText;

        NPC _actor;

        public float HeartRate { get; private set; }

        /// <summary>
        /// Detaches from the previous NPC first so its heart-rate events stop reaching this slot.
        /// The new NPC's rate is read at once so the text is right before the first event arrives;
        /// a null actor clears the text.
        /// </summary>
        public void SetActor(NPC actor)
        {
            if (_actor != null)
                _actor.Detach((IObserver<HeartRateEventArgs>)this);
            _actor = actor;
            if (_actor != null)
            {
                HeartRate = _actor.GetHeartRate();
                _actor.Attach((IObserver<HeartRateEventArgs>)this);
            }
            UpdateText();
        }

        public void HandleEvent(object sender, HeartRateEventArgs args)
        {
            // Other heart-rate event types are ignored and leave the text unchanged.
            if (args.Event == HeartRateEventArgs.EventType.HeartRateUpdate)
            {
                HeartRate = args.HeartRate;
                UpdateText();
            }
        }

        void UpdateText()
        {
            if (BPMText == null)
                return;
            if (_actor == null)
            {
                BPMText.text = string.Empty;
                return;
            }
            // Example: a rate of 72.6 shows as "73 BPM"; with the debug flag on, a danger level of
            // 0.5 adds " / danger 0.50".
            string text = Mathf.RoundToInt(HeartRate) + " BPM";
            if (doDrawExtraStuff)
                text += " / danger " + _actor.NpcContext.dangerLevel.ToString("0.00");
            BPMText.text = text;
        }

        /// <summary>
        /// Detaches from the current NPC on destruction, just as SetActor does when switching to
        /// another NPC.
        /// </summary>
        void OnDestroy()
        {
            if (_actor != null)
                _actor.Detach((IObserver<HeartRateEventArgs>)this);
        }
    }
}
