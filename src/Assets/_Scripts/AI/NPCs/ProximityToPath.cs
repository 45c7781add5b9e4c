/*
 * Scores a position by the inverse of its distance to the NPC's closest path position, and returns
 * zero when none is set.
 */
using Apex.AI;
using Apex;
using TalvaTix;
using UnityEngine;

public sealed class ProximityToPath : OptionScorerBase<Vector3>
{
  public override float Score(IAIContext context, Vector3 position)
  {

    NPCContext c = (NPCContext)context;
    var closestNavPositions = c.closestPositionOnPath;
    if (closestNavPositions != null)
    {

      float distanceToNavPosition = Vector3.Distance(position, closestNavPositions.Value);

      // A distance of 2 units gives 0.5, and 0 gives positive infinity.
      return 1f / distanceToNavPosition;
    }
    else
    {
      return 0f;
    }
  }
}
