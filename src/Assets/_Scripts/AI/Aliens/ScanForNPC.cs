/*
 * Scans for living NPCs around the alien and reports each one it notices through OnSeeNPC. Nothing
 * is scanned while the alien is in ducts or has killed. Candidates come from an overlap sphere on
 * the observations layer and are resolved to their parent ActorController; dead actors and NPCs in
 * hiding spots are skipped. An NPC is reported when the navmesh raycast check sets sightLoss, or
 * when it lies within hearing range, which widens while the NPC sprints.
 */
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;
using TalvaTix.Utilities;

public sealed class ScanForNPC : Apex.AI.ActionBase
{
  [ApexSerialization]
  [FriendlyName("Observations Layer", "The layer in which the scannable units reside, i.e. only game objects in this layer can be scanned.")]
  public LayerMask observationsLayer;

  private float scanRange = 30;
  private float hearingRange = 4.2f;

  private float runPenalty = 2f;
  private float runPenaltySpeedThreshold = 1.11f;
  

  public override void Execute(IAIContext context)
  {
    AlienContext actionContext = (AlienContext)context;
    actionContext.alien.DebugExecutedAction(this, context);


    if (actionContext.alien.IsInDucts) // dont see in ducts
    {
      return;
    }

    if (actionContext.alien.HasKilled)
    {
        if (MendelDebug.DoHeavyLogging)
        {
            Debug.Log(LogText.AI("Scan for npc: on kill CD " + actionContext.alien.killTimer), actionContext.alien);
        }
        return; //cooldown for killing, can't see npcs
    }


    // Each collider is handled on its own, so an actor with several colliders in the layer can be
    // reported several times per execution.
    Collider[] colliders = Physics.OverlapSphere(actionContext.alien.transform.position, scanRange, observationsLayer);
    foreach (Collider col in colliders)    
    { 
      // Get gameobject
      GameObject gameObject = col.gameObject;

      // Disregard self
      if (System.Object.ReferenceEquals(gameObject, actionContext.alien))
      {
        continue;
      }

      // Get actor
      ActorController actor = gameObject.GetComponentInParent<ActorController>();
      if (actor == null)
      {
        continue;
      }

      // Disregard if dead
      if (!actor.IsAlive)
      {
        continue;
      }


      NPC npc = actor.AIController as NPC;
      if (npc.IsInHidingSpot)
        continue; // ignore

      float runningPenalty = 0f; // penalty if running
      // Agent speed above 1.11 widens the hearing range from 4.2 to 6.2.
      if (actor.NavMeshAgent.speed > runPenaltySpeedThreshold) // sprint
      {
        runningPenalty = runPenalty;
      }

      Vector3 alienPosCorrected = actionContext.alien.transform.position;
      Vector3 npcModelPosCorrected = actor.transform.position;

      alienPosCorrected.y += 0.1f;
      npcModelPosCorrected.y += 0.1f;

      UnityEngine.AI.NavMeshHit dummy;
      bool sightLoss = !DrarenixMendelUtils.WrappedNavMeshRayCast(
        alienPosCorrected,
        npcModelPosCorrected, out dummy, -1, true);

      // Distance is measured to the collider's object, not the actor root used for the raycast.
      float distanceToNPC = Vector3.Distance(actionContext.alien.transform.position, col.gameObject.transform.position);
      if (sightLoss || distanceToNPC < hearingRange + runningPenalty)
      {
        actionContext.alien.OnSeeNPC(actor, sightLoss);
      }
    }
  }
}
