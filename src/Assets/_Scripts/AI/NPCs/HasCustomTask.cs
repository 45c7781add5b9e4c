/*
 * Returns the configured score while the NPC has any queued instructions, else zero.
 */
using Apex.AI;

public class HasCustomTask : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    NPCContext npcContext = (NPCContext)context;
    if (npcContext.npc.Instructions.Count > 0)
      return score;

    return 0f;
  }
}
