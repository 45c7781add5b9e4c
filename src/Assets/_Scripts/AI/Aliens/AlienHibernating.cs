/*
 * Two scorers: one returns 999 while the context's alien hibernates; the other returns the
 * configured score when Alien.current.movingTo holds, reading the static alien rather than the
 * context.
 */
using Apex.AI;

public class AlienHibernating : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    AlienContext alienContext = (AlienContext)context;
    return alienContext.alien.hibernating ? 999f : 0f;
  }
}

public class AlienMoveCommanded : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    if (Alien.current.movingTo)
      return score;
    else
      return 0;
  }
}
