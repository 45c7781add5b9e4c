// Saved state of a PoweredMachine: its machine state and whether it is powered.
namespace TalvaTix.SaveData
{
    public class PoweredMachineData
    {
        public string GUID;
        public MachineState State;
        public bool Powered;

        public static PoweredMachineData CreateFromMachine(PoweredMachine machine)
        {
            return new PoweredMachineData { GUID = machine.GUID, State = machine.CurrentState, Powered = machine.IsPowered };
        }
    }
}
