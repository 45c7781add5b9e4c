// Saved state of a LevelObjective.
namespace TalvaTix.SaveData
{
    public class LevelObjectiveData
    {
        public string GUID;
        public LevelObjectiveState State;

        /// <summary>
        /// Only the GUID and State are copied; nothing else about the objective is saved.
        /// </summary>
        public static LevelObjectiveData CreateFromLevelObjective(LevelObjective objective)
        {
            return new LevelObjectiveData { GUID = objective.GUID, State = objective.State };
        }
    }
}
