// Turns off its objects on devices that can't afford them: listed device models, Amazon builds when that is enabled, or always when the debug override is on.
using System;
using UnityEngine;

namespace TalvaTix.Utilities
{
    public class DisableStuffOnSpecificDevices : MonoBehaviour
    {
        public static bool overrideAlwaysReturnTrue = false;
        public static bool disablingOnAmazonDevicesEnabled = true;

        public string[] DeviceModels = new string[0];
        public GameObject[] StuffToDisable = new GameObject[0];

        public bool ShouldDisable
        {
            get
            {
                if (overrideAlwaysReturnTrue)
                    return true;
                if (disablingOnAmazonDevicesEnabled && GlobalGameSettings.Resource.isAmazonBuild)
                    return true;
                return Array.IndexOf(DeviceModels, SystemInfo.deviceModel) >= 0;
            }
        }

        void Start()
        {
            if (!ShouldDisable)
                return;
            for (int i = 0; i < StuffToDisable.Length; i++)
            {
                if (StuffToDisable[i] != null)
                    StuffToDisable[i].SetActive(false);
            }
        }
    }
}
