// Saved state of a workable task (BaseTask): the work done so far.
namespace TalvaTix.SaveData
{
    public class TaskSavedData
    {
        public string GUID;
        public float Progress;

        public static TaskSavedData CreateFromTask(BaseTask task)
        {
            return new TaskSavedData { GUID = task.GUID, Progress = task.Progress };
        }
    }
}
