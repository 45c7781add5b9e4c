// A saved game: the level, when it was saved, the articy global variables and the level's state.
using System.Collections.Generic;

namespace TalvaTix.SaveData
{
    public class MendelGameState
    {
        public string LevelName;
        public string Date;
        public Dictionary<string, object> ArticyVariables;
        public MendelLevelState LevelState;
    }
}
