/*
 * Serializable pairing of an AdaptiveValue with a game-state path string.
 */
namespace TalvaTix
{
    [System.Serializable]
    public class ArticyGameState
    {
        public AdaptiveValue State;
        public string GameStatePath = string.Empty;
    }
}
