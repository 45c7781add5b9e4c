/*
 * Returns the configured score once the alien's slack time passes the threshold, keeps returning
 * it for maintainFor further calls, and clears slackTime on each of those calls.
 */
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;

public sealed class AlienSlackDetect : ContextualScorerBase
{
  [ApexSerialization]
  public float slackTreshold = 2.0f;

  private int maintaining = 0;
  public int maintainFor = 5;

  public override float Score(IAIContext context)
  {
    AlienContext alienContext = (AlienContext)context;
    if (alienContext.alien.slackTime > slackTreshold || maintaining > 0)
    {
      if (maintaining == 0)
      {
        // With maintainFor 5 the score holds for six calls, this one and the countdown from 5 to
        // 0.
        maintaining = maintainFor;
      }
      else
      {
        maintaining--;
      }

      alienContext.alien.slackTime = 0;

      return score;
    }
    return 0f;
  }
}
