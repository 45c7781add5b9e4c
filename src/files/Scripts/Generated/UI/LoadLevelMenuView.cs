/*
 * Lists saved level states in slots when the view is enabled, and loads the chosen state after the
 * view has hidden. Slots are found once under the container and then cached, and OnEnable fills
 * them in campaign order.
 */
using UnityEngine;
using TalvaTix.SaveData;
using System;

namespace TalvaTix.UI
{
    public class LoadLevelMenuView : AnimatedMenuView
    {
        public GameObject LoadLevelSlotContainer;

        DebugLoadLevelSlot[] _slots;

        public DebugLoadLevelSlot[] Slots
        {
            get
            {
                // Found once, inactive slots included, and then reused; slots added later are not
                // picked up.
                if (_slots == null)
                {
                    _slots = LoadLevelSlotContainer.GetComponentsInChildren<DebugLoadLevelSlot>(true);
                }
                return _slots;
            }
        }

        Action onHidden;
        MendelGameState stateToLoad;

        protected override void OnEnable()
        {
            base.OnEnable();
            // Find debug levels from savefile, if any.
            var levels = MendelTools.SaveSystem.CurrentProfile.LevelStates;
            var flow = MendelTools.GlobalGameSettings.LevelFlow;

            int index = 0;
            // Only campaign levels that have a saved state take a slot, so the filled slots stay
            // packed at the front. With campaign A, B, C, saves for A and C, and four slots, slot
            // 0 gets A, slot 1 gets C, and slots 2 and 3 are cleared.
            foreach (LevelInfo data in flow.MainCampaign)
            {
                if (index >= Slots.Length)
                    break;

                if (levels.ContainsKey(data.name))
                {
                    var state = levels[data.name];
                    Slots[index].SetGameState(state);
                    index++;
                }
            }

            for (int i = index; i < Slots.Length; i++)
            {
                Slots[i].SetLevel(null);
            }
        }

        public void OnLoadGameStatePressed(MendelGameState state)
        {
            Hide();
            stateToLoad = state;
            // The load waits for BecameHidden, so it starts only after the hide has finished.
            onHidden = LoadGameState;
        }

        public void LoadGameState()
        {
            MendelTools.SaveSystem.LoadGameState(stateToLoad);
        }

        public override void BecameHidden()
        {
            base.BecameHidden();
            if (onHidden != null)
            {
                onHidden.Invoke();
                onHidden = null;
            }
        }
    }
}
