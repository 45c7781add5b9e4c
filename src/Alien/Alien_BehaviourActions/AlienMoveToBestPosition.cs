// The Xeno roaming: it walks to the best scored of the positions AlienScanForPositions sampled (AlienRoaming on the floor,
// AlienTraveling in the ducts, AlienAirductEntranceSeeking, and AlienProximityToSelf, which turns it away from a repellent near it).
using UnityEngine;
using Apex.AI;

public sealed class AlienMoveToBestPosition : ActionWithOptions<Vector3>
{
    public override void Execute(IAIContext context)
    {
        AlienContext c = (AlienContext)context;
        c.alien.DebugExecutedAction(this, context);
        if (c.sampledPositions.Count == 0)
        {
            return;
        }
        Vector3 best = GetBest(context, c.sampledPositions);
        string away = c.alien.myRepellent != null ? " away from " + c.alien.myRepellent.name : "";
        Debug.Log(LogText.AI(c.Actor.name + " roams from " + c.self.position + " to " + best + away), c.alien);
        c.alien.MoveTo(best);
    }
}
