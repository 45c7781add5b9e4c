// The saved state of a level in progress: time left, power, views, and the state of each saved object.
using System.Collections.Generic;

namespace TalvaTix.SaveData
{
    public class MendelLevelState
    {
        public float RemainingTime;
        public bool PowerOffline;
        public bool HeadlightActive;
        public GameViewTypes GameView;
        public GameViewState AmandaViewState;
        public GameViewState MapViewState;

        /// <summary>
        /// Every list starts empty rather than null, so a state can be filled by adding entries
        /// without creating the lists first.
        /// </summary>
        public List<ActorData> Actors = new List<ActorData>();
        public List<PoweredMachineData> Machines = new List<PoweredMachineData>();
        public List<TriggerableData> OneShotTriggerables = new List<TriggerableData>();
        public List<DelayTimerData> DelayTimers = new List<DelayTimerData>();
        public List<LevelObjectiveData> LevelObjectives = new List<LevelObjectiveData>();
        public List<TaskSavedData> Tasks = new List<TaskSavedData>();
        public List<MonitorCameraSaveData> MonitorCameras = new List<MonitorCameraSaveData>();
        /// <summary>
        /// Dialogues still waiting to play, each naming its dialogue by technical name rather than
        /// holding a reference to it.
        /// </summary>
        public List<DialogSavedPlayData> DialoguePlayQueue = new List<DialogSavedPlayData>();

        /// <summary>
        /// Unlike the lists above, this has no initializer and stays null until it is assigned.
        /// </summary>
        public List<DebugHistoryTimeFrame> actorDebugGUIHistory;
        public int actorDebugGUITick;
    }
}
