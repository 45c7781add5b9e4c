// Saved state of a one-shot Triggerable: whether it has fired.
namespace TalvaTix.SaveData
{
    public class TriggerableData
    {
        public string GUID;
        public bool Triggered;

        public static TriggerableData CreateFromTriggerable(Triggerable triggerable)
        {
            return new TriggerableData { GUID = triggerable.GUID, Triggered = triggerable.Triggered };
        }
    }
}
