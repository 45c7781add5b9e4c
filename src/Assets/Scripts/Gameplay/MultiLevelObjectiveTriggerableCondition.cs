/*
 * Allows triggering only when every LevelObjectiveListener on this GameObject has a Completed
 * target objective. Listeners without a target count as met, and if no listeners are present the
 * result is true.
 */
using UnityEngine;
using System.Linq;

public class MultiLevelObjectiveTriggerableCondition : TriggerableCondition, IOnInspectorGUI
{
    public override bool CanTrigger
    {
        get
        {
            TalvaTix.LevelObjectiveListener[] listeners = GetComponents<TalvaTix.LevelObjectiveListener>();

            //The triggerable can trigger if all attached conditions are met
            return listeners.All(x => x.TargetObjective == null || TalvaTix.LevelObjectiveState.Completed == x.TargetObjective.State);
        }
    }

    public void OnInspectorGUI()
    {
    }
}
