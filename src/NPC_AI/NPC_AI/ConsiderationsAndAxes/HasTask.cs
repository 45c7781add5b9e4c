/*
 * Returns the configured score when the NPC context has a TargetLocation and zero otherwise.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;
using UnityEngine.Profiling;

public class HasTask : ContextualScorerBase
{
    public override float Score(IAIContext context)
    {
        NPCContext c = (NPCContext)context;
        return (c.TargetLocation != null) ? score : 0f;
    }
}
