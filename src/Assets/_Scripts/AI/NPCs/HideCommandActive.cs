/*
 * Returns the configured score while the NPC's HideCommandFromPCActive flag is set, else zero.
 */
using Apex.AI;

public class HideCommandActive : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    NPCContext npcContext = (NPCContext)context;

    if (npcContext.npc.HideCommandFromPCActive)
      return score;
    else
      return 0f;
  }
}
