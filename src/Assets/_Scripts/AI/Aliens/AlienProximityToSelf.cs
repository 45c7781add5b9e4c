/*
 * Scores a candidate destination by its nearness to the context's own position, and when the
 * current alien has a repellent, rejects destinations that do not point away from it.
 */
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;

public sealed class AlienProximityToSelf : OptionScorerBase<Vector3>
{
  [ApexSerialization(defaultValue = 0.01f)]
  public float factor = 0.01f;

  [ApexSerialization(defaultValue = 10.0f)]
  public float score = 10;

  public override float Score(IAIContext context, Vector3 position)
  {
    AlienContext alienContext = (AlienContext)context;
    Vector3 selfPosition = alienContext.self.position;

    float distanceToSelf = (position - selfPosition).magnitude;

    // Falls linearly to zero at score units: with the defaults, a point 4 units away gives (10 -
    // 4) * 0.01 = 0.06, and 10 or more units gives 0.
    float r = Mathf.Max(0, (score - distanceToSelf) * factor);

    if (Alien.current == null)
      return -100;

    if (Alien.current.myRepellent != null)
    {
      Vector3 repelPosition = Alien.current.myRepellent.gameObject.transform.position;

      // calculate an angle which represents whether the repeller is in front or back of alien
      Vector3 alienPosition = Alien.current.transform.position;

      Vector3 directionToRepeller = repelPosition - alienPosition;
      Vector3 directionNewDestination = position - alienPosition;

      float rightAngle = Vector3.Angle(directionToRepeller, directionNewDestination);
  
      // Only destinations more than 110 degrees from the direction toward the repellent keep r;
      // the rest get -100, so they lose to any non-negative option.
      if (rightAngle > 110)
      {
        // debug
        Debug.DrawLine(selfPosition, position, Color.green);

        return r;
      }

      return -100;
    }

    return r;
  }
}
