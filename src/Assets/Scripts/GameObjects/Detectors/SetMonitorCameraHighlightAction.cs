/*
 * Sets highlighting on monitor cameras marked with a tag and on one referenced camera when
 * triggered.
 */
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class SetMonitorCameraHighlightAction : TriggerableAction
    {
        public MonitorCamera TargetCamera;
        public MarkedObjectTag TargetTag;

        public bool Highlight;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if (TargetTag != null)
            {
                MonitorCamera[] monitors = MendelTools.BehaviorRegister.GetAllComponentsMarkedWith<MonitorCamera>(TargetTag);
                for (int i = 0; i < monitors.Length; i++)
                {
                    MonitorCamera mc = monitors[i];
                    // Null entries from the lookup are logged and skipped.
                    if (mc == null)
                    {
                        Debug.LogError(LogText.SystemError(this.GetType().Name + " : null-entry in found marked objects"));
                        continue;
                    }
                    mc.SetHighlight(Highlight);
                }
            }

            // Runs whether or not a tag was set.
            if (TargetCamera != null)
            {
                TargetCamera.SetHighlight(Highlight);
            }
        }
    }
}
