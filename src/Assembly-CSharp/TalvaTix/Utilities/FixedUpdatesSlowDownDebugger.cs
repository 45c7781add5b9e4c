// Debug (console "mf"): counts the physics steps run in each frame and logs the frames that needed more than one, the sign of a slowdown.
using UnityEngine;

namespace TalvaTix.Utilities
{
    public class FixedUpdatesSlowDownDebugger : MonoBehaviour
    {
        int _fixedUpdatesThisFrame;

        public int MostFixedUpdatesInAFrame { get; private set; }

        void FixedUpdate()
        {
            _fixedUpdatesThisFrame++;
        }

        void Update()
        {
            if (_fixedUpdatesThisFrame > 1)
            {
                DrarenixImportantLog.Log("FixedUpdates this frame: " + _fixedUpdatesThisFrame + " (dt " + Time.unscaledDeltaTime.ToString("0.000") + ")", 2f, true);
            }
            if (_fixedUpdatesThisFrame > MostFixedUpdatesInAFrame)
                MostFixedUpdatesInAFrame = _fixedUpdatesThisFrame;
            _fixedUpdatesThisFrame = 0;
        }
    }
}
