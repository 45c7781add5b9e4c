// Stand-in for UnityEngine.Timeline.TimelineAsset (Unity Timeline): an asset of a fixed duration; tracks are not played.
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        public double fixedDuration;

        public override double duration
        {
            get
            {
                return fixedDuration;
            }
        }
    }
}
