// Utility AI action: the NPC moves, at the speed its danger allows, to the best scored of the positions it sampled.
namespace Apex.UnitySurvivalShooter
{
    using AI;
    using UnityEngine;

    public sealed class MoveToBestPosition : ActionWithOptions<Vector3>
    {
        public override void Execute(IAIContext context)
        {
            NPCContext c = (NPCContext)context;
            // Runs before the empty check, so executions that move nowhere are reported too.
            c.npc.DebugExecutedAction(this, context);
            // No samples: neither destination nor speed changes.
            if (c.sampledPositions.Count == 0)
            {
                return;
            }
            c.npc.MoveTo(GetBest(context, c.sampledPositions));
            c.npc.Speed = c.CalculateComplicatedActorSpeed();
        }
    }
}
