/*
 * Holds the ordered campaign level list plus the menu, results and credits levels, and looks
 * levels up by name or position. Failed lookups log errors and fall back to null, index 1 or
 * MainMenu.
 */
using System;
using System.Collections.Generic;
using TalvaTix.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

public class LevelFlowData : ScriptableObject
{
    public List<LevelInfo> MainCampaign;
    public LevelInfo MainMenu;
    public LevelInfo ResultsScene;
    public LevelInfo creditsScene;

    /// <summary>
    /// Returns the first entry with a matching name; a null or empty name logs two errors, an
    /// unknown name one, and both return null.
    /// </summary>
    public LevelInfo GetLevelByName(string levelName)
    {
        if (!string.IsNullOrEmpty(levelName))
        {
            for (int i = 0; i < MainCampaign.Count; i++)
            {
                if (MainCampaign[i].name == levelName)
                {
                    return MainCampaign[i];
                }
            }

        }
        else
        {
            Debug.LogError(LogText.System("Given level name was null or empty!"));
        }
        Debug.LogError(LogText.System("No level with specified name was found!"));

        return null;
    }

    /// <summary>
    /// Positions are 1-based, so with campaign [A, B, C] name B gives 2; null entries are skipped,
    /// and a missing campaign or unknown name also returns 1, the same as A.
    /// </summary>
    public int GetLevelIndexByName(string levelName)
    {
        if (MainCampaign == null)
        {
            Debug.LogError(LogText.System("Main campaign is missing!"));
            return 1;
        }

        else if (!string.IsNullOrEmpty(levelName))
        {
            for (int i = 0; i < MainCampaign.Count; i++)
            {
                if (MainCampaign[i] == null)
                {
                    Debug.LogError(LogText.System("Null-entries in LevelFlowData! "), this);
                    continue;
                }
                if (MainCampaign[i].name == levelName)
                {
                    return i + 1;
                }
            }
        }

        if(string.IsNullOrEmpty(levelName)) { levelName = "null"; }
        Debug.LogError("No level by given name :" + levelName);
        return 1;
    }

    /// <summary>
    /// Returns the following entry, e.g. B after A; the last level, a null or unlisted level, or a
    /// missing campaign all yield MainMenu.
    /// </summary>
    public LevelInfo GetNextLevel(LevelInfo level)
    {
        if (MainCampaign != null)
        {
            if (level != null && MainCampaign.Contains(level))
            {
                var index = MainCampaign.IndexOf(level) + 1;
                if (index < MainCampaign.Count)
                {
                    return MainCampaign[index];
                }
            }
        }else{
            Debug.LogError(LogText.SystemError("Main campaign is missing!"));
        }

        return MainMenu;
    }
}
