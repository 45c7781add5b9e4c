// The device list on the map: each powered machine of the level and whether it has power.
using System.Text;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    /// <summary>
    /// Two feeds: collection events replace the machine list, machine events only redraw it from
    /// each machine's current IsPowered.
    /// </summary>
    public class DevicesMenuView : MenuView, IObserver<CollectionEventArgs<PoweredMachine>>, IObserver<PoweredMachineEventArgs>
    {
        public Text DevicesText;

        /// <summary>
        /// Empty rather than null, so UpdateDevices can run before any collection event.
        /// </summary>
        PoweredMachine[] _machines = new PoweredMachine[0];

        public void UpdateDevices()
        {
            if (DevicesText == null)
                return;

            StringBuilder text = new StringBuilder();
            for (int i = 0; i < _machines.Length; i++)
            {
                if (_machines[i] == null)
                    continue;
                // One line per machine; e.g. a powered machine named Door with cost 2 shows as
                // Door: ON (2).
                text.AppendLine(_machines[i].name + (_machines[i].IsPowered ? ": ON" : ": OFF") + " (" + _machines[i].PowerCost + ")");
            }
            DevicesText.text = text.ToString();
        }

        public void HandleEvent(object sender, CollectionEventArgs<PoweredMachine> args)
        {
            if (ApplicationQuitting)
                return;
            // A collection event with null Items keeps the old list but still redraws.
            if (args.Items != null)
                _machines = args.Items;
            UpdateDevices();
        }

        public void HandleEvent(object sender, PoweredMachineEventArgs args)
        {
            if (ApplicationQuitting)
                return;
            UpdateDevices();
        }
    }
}
