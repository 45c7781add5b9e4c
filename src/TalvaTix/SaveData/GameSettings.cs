// The player's game settings, saved with the player data.
namespace TalvaTix.SaveData
{
    public class GameSettings
    {
        public bool lowQualityMode;
        public bool limitFPS;
        public bool Invert_X;
        public bool Invert_Y;
        public float FPSCameraTurningSpeed = 1f;
    }
}
