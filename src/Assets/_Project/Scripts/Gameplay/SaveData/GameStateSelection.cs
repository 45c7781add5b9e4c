/*
 * Serializable holder whose only field is a single AdaptiveValue.
 */
using TalvaTix;

namespace TalvaTix.Utilities
{
    [System.Serializable]
    public class GameStateSelection
    {
        public AdaptiveValue Value;
    }
}
