/*
 * Writes a configured value into an Articy global variable, named by a path, when triggered.
 */
using TalvaTix;
using UnityEngine;
using Articy.Unity;

namespace TalvaTix
{
    public class SetGameStateAction : TriggerableAction
    {
        public ArticyGameState GameState;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Checks that the variable exists first, so an unknown path is logged as an error
            // instead of being passed to SetVariableByString.
            if (ArticyDatabase.DefaultGlobalVariables.Variables.ContainsKey(GameState.GameStatePath))
            {
                ArticyDatabase.DefaultGlobalVariables.SetVariableByString(GameState.GameStatePath, GameState.State.Value);
            }
            else
            {
                Debug.LogError("Missing gamestate : " + GameState.GameStatePath);
            }
        }
    }
}
