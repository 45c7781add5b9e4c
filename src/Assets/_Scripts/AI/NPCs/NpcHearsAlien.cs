/*
 * Makes an NPC react to alien movement heard nearby or in ducts, using a maintain window and a
 * cooldown kept in instance fields, so all NPCs scored by one instance share them. Nothing is
 * heard without an active current alien.
 */
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;
using TalvaTix.Utilities;

public sealed class NpcHearsAlien : ContextualScorerBase
{

  private float hearingRange = 8f;

  public float speedTreshold = 0.4f;

  public float maintainFor = 0.0f;
  private float maintaining = 0.0f;

  public float scoreIfHears = 8.0f;

  public float cooldownFor = 0.5f;
  private float cooldowning = 0.0f;



  public override float Score(IAIContext context)
  {
    if (Alien.current == null)
      return 0f;

    if (!Alien.current.gameObject.activeInHierarchy)
      return 0f;

    if (cooldowning > 0.0f)
    {
      cooldowning -= AIController.AIDeltaTime;
      return 0.0f;
    }

    NPCContext npcContext = (NPCContext)context;
      
    // && binds tighter than ||, so a positive maintaining keeps this true regardless of speed,
    // hibernation or distance.
    if (Alien.current.Actor.NavMeshAgent.velocity.magnitude > speedTreshold && 
        !Alien.current.hibernating && 
        Vector3.Distance(Alien.current.transform.position, npcContext.npc.transform.position) < hearingRange ||
        maintaining > 0.0f)
    {
      // The timers start at 0, so the first hearing tick only drives maintaining negative and
      // starts the cooldown; the reaction fires on the next hearing tick after the cooldown ends,
      // and with maintainFor 0 that tick sets no new cooldown.
      if (maintaining < 0f)
      {
        if (Alien.current.IsInDucts)
        {
          Debug.Log(LogText.AI("NPC " + npcContext.npc.gameObject.transform.parent.name + " hears something moving in airducts!"));
          npcContext.npc.NPCHearsMovementAirducts(Alien.current.transform.position);
        }
        else
        {
          Debug.Log(LogText.AI("NPC " + npcContext.npc.gameObject.transform.parent.name + " hears movement nearby!"));
          npcContext.npc.NPCHearsMovementNearby(Alien.current.transform.position);
        }

        maintaining = maintainFor;

        npcContext.npc.AddAdrenaline(14f);
      }
      else
      {
        maintaining -= AIController.AIDeltaTime;
      }


      if (maintaining < 0f)
      {
        cooldowning = cooldownFor;
      }

      return scoreIfHears;
    }
    return 0;
  }
}
