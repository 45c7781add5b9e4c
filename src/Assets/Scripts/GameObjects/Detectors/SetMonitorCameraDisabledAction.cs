/*
 * Disables or enables one referenced monitor camera when triggered.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetMonitorCameraDisabledAction : TriggerableAction
    {
        public MonitorCamera TargetMonitor;

        public bool Disabled;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(TargetMonitor != null)
            {
                TargetMonitor.SetDisabled(Disabled);
            }
            else
            {
                // A missing monitor is logged as an error and nothing else happens.
                Debug.LogError(LogText.SystemError("Missing reference to TargetMonitor"));
            }
        }
    }
}
