/*
 * Holds two RectTransform references for other code to read and adds no behaviour beyond the base
 * initialize.
 */
using UnityEngine;

namespace TalvaTix.UI
{
    public class DeviceHudMenuView : MenuView
    {
        public RectTransform MinTransfom;
        public RectTransform MaxTransfom;

        public override void Initialize()
        {
            base.Initialize();
        }
    }
}
