/*
 * Returns the full score unless the nav agent is both moving and has a path. A still agent, or a
 * moving agent without a path, scores.
 */
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

public sealed class AlienIsNotMoving : ContextualScorerBase<AlienContext>
{
    public override float Score(AlienContext context)
    {
        NavMeshAgent navMeshAgent = context.navAgent;

        if (navMeshAgent.velocity.sqrMagnitude > 0f && navMeshAgent.hasPath)
            return 0;

        return score;
    }
}
