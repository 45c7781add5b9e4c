// A level of the game (an asset under Resources/Levels): the scenes it is made of; where it stands in the LevelFlow.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelInfo : ScriptableObject
{
    [Tooltip("The scenes of the level; the first is the main (active) scene")]
    public List<SubScene> SubScenes = new List<SubScene>();

    // a level of the main campaign, as opposed to the menus, results and credits
    public bool IsGameplayLevel
    {
        get
        {
            LevelFlowData flow = GlobalGameSettings.Resource.LevelFlow;
            return flow != null && flow.MainCampaign != null && flow.MainCampaign.Exists(level => level != null && level.name == name);
        }
    }

    public bool GetIsResultsScene()
    {
        LevelFlowData flow = GlobalGameSettings.Resource.LevelFlow;
        return flow != null && flow.ResultsScene != null && flow.ResultsScene.name == name;
    }

    public bool ConstainsScene(Scene scene)
    {
        return SubScenes.Exists(subScene => subScene.Name == scene.name);
    }
}
