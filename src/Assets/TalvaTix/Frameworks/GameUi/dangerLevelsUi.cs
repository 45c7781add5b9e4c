/*
 * Drives on-screen danger bars and a heart-rate readout. After delayUntilActive seconds, each
 * frame every bar's x scale eases toward ten times its NPC's danger level, capped at 10, and the
 * first NPC's heart rate goes to heartRates[0]. npcs and bars are parallel arrays indexed
 * together, so bars must be at least as long as npcs.
 */
using UnityEngine;

namespace TalvaTix
{
    public class dangerLevelsUi : MonoBehaviour
    {

        public static dangerLevelsUi current;

        public ActorController[] npcs;
        public GameObject[] bars;

        public float delayUntilActive = 0.5f;
        int state;
        float timer;

        public TextMesh[] heartRates;

        private void Awake()
        {
            current = this;
        }

        // Update is called once per frame
        void Update()
        {
            if (state == 0)
            {
                timer += Time.deltaTime;

                if (timer > delayUntilActive)
                {
                    state++;
                }

                return;
            }

            for (int i = 0; i < npcs.Length; i++)
            {
                NPC npc = npcs[i].AIController as NPC;
                if (i == 0)
                {
                    heartRates[i].text = (npc.GetHeartRate()).ToString();
                }
                Vector3 scale = bars[i].transform.localScale;

                float danger = npc.NpcContext.dangerLevel;
                // Keeps 98% of the current width and moves 2% toward the target each frame; for
                // example, danger 0.5 (target 5) from width 0 gives 0.1.
                float x = Mathf.Lerp(danger * 10, scale.x, 0.98f);
                if (x > 10)
                {
                    x = 10;
                }
                Vector3 newScale = new Vector3(x, scale.y, scale.z);
                bars[i].transform.localScale = newScale;
            }
        }
    }
}
