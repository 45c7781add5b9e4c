/*
 * An integration test phase that counts as active exactly while the active scene is named
 * MAIN_MENU; its Enter, Exit and Step hooks are empty.
 */
using TaldaRix;
using UnityEngine.SceneManagement;
using Vector3 = UnityEngine.Vector3; 

namespace TaldaRix
{
    public class MainMenuPhase : PelvebexIntegrationTestPhase
    {
        public override bool ActivePhase => SceneManager.GetActiveScene().name == "MAIN_MENU";

        public override void Enter()
        {
        }

        public override void Exit()
        {
        }

        public override void Step()
        {
        }
    }
}
