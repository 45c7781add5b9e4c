/*
 * Loads a configured level when triggered, first ending any session in progress.
 */
using static MendelTools;
using TalvaTix;
using UnityEngine;

namespace TalvaTix
{
    public class LoadLevelAction : TriggerableAction
    {
        public LevelInfo levelToLoad;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(levelToLoad == null)
            {
                Debug.LogError(LogText.SystemError("NO level specified to load"));
                return;
            }
            // The session is reset before the loader state is checked, so it is reset even when no
            // load starts.
            if(PlaySession.CurrentState == PlaySessionState.InProgress)
            {
                PlaySession.SetUnstarted();
            }
            // A request made while the loader is not idle is dropped.
            if(MendelTools.SceneLoader.State == SceneLoader.SceneLoaderState.Idle)
            {
                SceneLoader.LoadLevel(levelToLoad);
            }
        }
    }
}
