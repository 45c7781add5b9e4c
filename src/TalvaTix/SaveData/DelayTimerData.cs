// Saved state of a DelayTimer: running or not, and the time left.
namespace TalvaTix.SaveData
{
    public class DelayTimerData
    {
        public string GUID;
        public bool Running;
        public float Remaining;

        public static DelayTimerData CreateFromDelayTimer(DelayTimer timer)
        {
            return new DelayTimerData { GUID = timer.GUID, Running = timer.Running, Remaining = timer.Remaining };
        }
    }
}
