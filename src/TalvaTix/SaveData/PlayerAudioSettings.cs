// The player's audio settings (sound on, volumes 0-1), saved with the player data.
namespace TalvaTix.SaveData
{
    public class PlayerAudioSettings
    {
        public bool Sound = true;
        public float MusicVolume = 1f;
        public float DialogueVolume = 1f;
        public float SFXVolume = 1f;
    }
}
