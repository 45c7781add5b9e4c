/*
 * Marks the story completed in the saved player data. In hardcore mode it also records hardcore
 * completion and the best count of surviving actors. It then saves.
 */
using static MendelTools;
using TalvaTix;
using UnityEngine;

public class GameCompletedAction : TriggerableAction
{
    public override void TriggerAction(ActorController triggerer = null)
    {
        SaveSystem.PlayerData.StoryCompleted = true;
        if(PlaySession.HardcoreMode)
        {
            SaveSystem.PlayerData.HardcoreCompleted = true;
            int actorsAlive = DialogPlayer.ActorsAliveCount();
            Debug.Log("HC mode complete, actors alive:" + actorsAlive);
            // Only a strictly higher count replaces the best: with a best of 2, three alive gives
            // 3, while two alive leaves 2.
            if (SaveSystem.PlayerData.HardcoreCompletedNpcsAliveBest < actorsAlive)
            {
                Debug.Log("HC mode complete, better than last result in npcs alive count!:" + actorsAlive);
                SaveSystem.PlayerData.HardcoreCompletedNpcsAliveBest = actorsAlive;
            }
        }

        // Saves once, after all flags are set.
        SaveSystem.SavePlayerData();
    }
}
