/*
 * An Apex AI scorer that gives its configured score when the agent is stationary or has no path,
 * and 0 while it moves along a path.
 */
using UnityEngine;
using Apex.AI;
using Apex.GettingStarted.AI;

namespace Apex.GettingStarted.AI
{
    public sealed class IsNotMoving : ContextualScorerBase<NavMeshContext>
    {
        public override float Score(NavMeshContext context)
        {
            var agent = context.navAgent;
            if (agent.velocity.sqrMagnitude > 0 && agent.hasPath)
            {
                return 0;
            }

            return score;
        }
    }
}
