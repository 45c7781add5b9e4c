// The power readout on the map (and the aux screen): power left of the station's supply, refreshed on power and session events.
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class PowerMenuView : MenuView, IObserver<PoweredMachineEventArgs>, IObserver<PlaySessionEventArgs>
    {
        public Text PowerText;

        public void UpdatePower()
        {
            if (PowerText == null)
                return;

            PowerText.text = "POWER " + MendelTools.PowerSystem.StatusText;
        }

        public void HandleEvent(object sender, PoweredMachineEventArgs args)
        {
            if (ApplicationQuitting)
                return;
            UpdatePower();
        }

        public void HandleEvent(object sender, PlaySessionEventArgs args)
        {
            if (ApplicationQuitting)
                return;
            UpdatePower();
        }
    }
}
