// What the game keeps about the player across profiles (PlayerData.txt): settings, language, consents, completion.
namespace TalvaTix.SaveData
{
    public class MendelPlayerData
    {
        public string Language;
        public bool AcceptedPrivacyPolicy;
        public bool InitialLicenseCheckBeenDone;
        public bool StoryCompleted;
        public bool HardcoreCompleted;
        public int HardcoreCompletedNpcsAliveBest;
        public GameSettings GameSettings = new GameSettings();
        public PlayerAudioSettings AudioSettings = new PlayerAudioSettings();
    }
}
