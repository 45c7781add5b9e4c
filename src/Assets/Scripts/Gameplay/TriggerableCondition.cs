using UnityEngine;


public abstract class TriggerableCondition : TalvaTix.ExtendedBehavior
{
    /// <summary>
    /// Return true if trigger can trigger
    /// </summary>
    public abstract bool CanTrigger { get; }
}
