// Saved state of a monitor camera: whether it is disabled (namespace TalvaTix: MonitorCamera.cs does not import TalvaTix.SaveData).
namespace TalvaTix
{
    public class MonitorCameraSaveData
    {
        public string GUID;
        public bool Disabled;

        public static MonitorCameraSaveData CreateFromMonitor(MonitorCamera monitor)
        {
            return new MonitorCameraSaveData { GUID = monitor.GUID, Disabled = monitor.Disabled };
        }
    }
}
