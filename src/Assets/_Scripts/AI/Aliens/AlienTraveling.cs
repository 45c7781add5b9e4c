/*
 * Scores candidate airduct positions for a traveling alien. It adds a desire bonus for time spent
 * in or out of ducts, where at most one applies because the two conditions exclude each other, and
 * a bonus for points ahead. It then adds a term that peaks at the preferred distance, scaled by
 * how directly the point lies along or against the facing.
 */
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;

public sealed class AlienTraveling : OptionScorerBase<Vector3>
{
  [ApexSerialization]
  public float forwardBonus = 0f;

  [ApexSerialization]
  public float desireBonus = 0.0f;

  [ApexSerialization]
  public float preferredDistance = 1f;

  [ApexSerialization]
  public float preferredDistanceScore = 1f;

  [ApexSerialization]
  public float destinationRange = 100f;

  public override float Score(IAIContext context, Vector3 position)
  {
    AlienContext alienContext = (AlienContext)context;
         
    if (position.y < 1f) // only pick airducts
      return 0f;

    float result = 0f;

    // desire to travel in ducts
    if(alienContext.alien.IsInDucts &&
       alienContext.alien.SecondsInCurrentArea < alienContext.alien.travelingDuration)
      result += desireBonus;
    // or to enter them after roaming long enough outside
    if(!alienContext.alien.IsInDucts &&
       alienContext.alien.SecondsInCurrentArea >= alienContext.alien.roamingDuration)
      result += desireBonus;
    
		Transform agentTransform = alienContext.alien.transform;
    Vector3 agentToPosition = position - agentTransform.position;
		float distance = agentToPosition.magnitude;
		Vector3 direction = agentToPosition / distance;

    float alignment = Vector3.Dot(agentTransform.forward, direction);
		if (alignment >= 0f)
		{
      result += forwardBonus;
    }

		// The ratio peaks at 1 at preferredDistance: with preferredDistance 10, both 5 and 20
		// units give 0.5.
		float distanceMultiplier = distance / preferredDistance;
		if (distanceMultiplier > 1f)
		{
			distanceMultiplier = 1f / distanceMultiplier;
    }

    // Abs makes a point straight behind score like one straight ahead here; only forwardBonus
    // tells them apart.
    return (Mathf.Abs(alignment) * distanceMultiplier * preferredDistanceScore) + result;
  }
}
