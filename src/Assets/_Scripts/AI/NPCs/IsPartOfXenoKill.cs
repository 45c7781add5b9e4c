/*
 * Returns the configured score when a kill interaction is current and the context's NPC is its
 * victim, or, for a non-NPC context, when the alien context's actor is its attacker.
 */
using UnityEngine;
using Apex.AI;
using TalvaTix;

public class IsPartOfXenoKill : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    var killInteraction = XenoKillsHumanInteraction.current;
    if (killInteraction == null)
    {
      return 0.0f;
    }

    NPCContext npcContext = context as NPCContext;
    if (npcContext != null)
    {
      return killInteraction.victim == npcContext.npc.Actor ? score : 0;
    }

    AlienContext alienContext = context as AlienContext;
    return killInteraction.attacker == alienContext.Actor ? score : 0;
  }
}
