/*
 * Scores a candidate position for an alien by how near it lies to qualifying off-mesh links,
 * weighted by serialized values, and returns zero while airduct entrances are disabled.
 */
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;

public sealed class AlienAirductEntranceSeeking : OptionScorerBase<Vector3>
{
  [ApexSerialization]
  public float baseScore = 0.0f;

  [ApexSerialization]
  public float scorePerEntrance = 1.0f;

  public override float Score(IAIContext context, Vector3 position)
  {
    AlienContext alienContext = (AlienContext)context;
    if (!alienContext.alien.AreAirductEntrancesEnabled)
      return 0f;

    float score = 0f;
    // distance to entrances
    var links = Object.FindObjectsOfType<UnityEngine.AI.OffMeshLink>();
    foreach(var link in links)
    {
      // Only links whose area index is 9 count, since 1 << 9 is 512.
      if (1 << link.area != 512)
        continue;

      // Each link adds 1 at distance 0 and 0.25 at distance 3, so the term never divides by zero.
      score += 1 / (1 + Vector3.Distance(position, link.transform.position));
    }

    return (score * scorePerEntrance) + baseScore;
  }
}
