/*
 * Scores only when closestPositionOnPath has no value, as ScanForPath leaves it when no point is
 * found.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;

public class CannotSeePath : ContextualScorerBase
{
    public override float Score(IAIContext context)
    {
        NPCContext c = (NPCContext)context;
        return c.closestPositionOnPath.HasValue ? 0f : score;
    }
}
