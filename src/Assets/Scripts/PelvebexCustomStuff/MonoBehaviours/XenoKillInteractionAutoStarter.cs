using UnityEngine;
using UnityEngine.AI;
using TalvaTix;

/// <summary>
/// Starts a kill interaction from the XenoKillsHumanInteraction_template resource when the Xeno's
/// observation target is close, alive, free and reachable on the NavMesh.
/// </summary>
public class XenoKillInteractionAutoStarter : MonoBehaviour
{
	public Alien allen;
	public XenoKillsHumanInteraction currentInteraction;
	float timeLastHadKillInteraction;
	public float startAttackInteractionFromDist = 8f;
	
	void FixedUpdate()
	{
		if (currentInteraction != null)
		{
			// Refreshed while an interaction exists, so the 1 s pause counts from its end. With
			// the initial 0, nothing starts before Time.time 1.
			timeLastHadKillInteraction = Time.time;
		}
		
		float timeSinceLastKillStarted = Time.time - timeLastHadKillInteraction;
		
		if(timeSinceLastKillStarted < 1)
		{
			return; //don't try to kill in same time as anything else, because it could be the result of auto killing started
		}
		
		if (currentInteraction != null || Alien.current==null) return;
		
		//chasestate hack - just here because of the boss being called in once, could just stay dead'
		if (Alien.current.GetChaseState() == Alien.ChaseState.HasKilledAndIsChilling || Alien.current.hibernating)
		{
			return; //ok we won't chase the player any more, let the player go
		}

		//if the human for some reason then we shouldn't start a new one here
		ActorController victimTocheckForInteracion = allen._npcObservationTarget;
		
		//ok, unlike the player, we want to check if initiated here
		bool shouldStartKillInteraction = true;
		if (victimTocheckForInteracion == null)
		{
			shouldStartKillInteraction = false;
		}
		else if(victimTocheckForInteracion.IsAlive==false)
		{
			shouldStartKillInteraction = false;
		}
		else if (victimTocheckForInteracion.deadOrDyingFromXenoAttackInteraction == true)
		{
			shouldStartKillInteraction = false; //wait til this person has been uneuipped
		}
		else if(victimTocheckForInteracion.Mounter != null &&  victimTocheckForInteracion.Mounter.currentMountingPhase != ActorMountingPhase.NavigatingTo  && victimTocheckForInteracion.Mounter.currentMountingPhase != ActorMountingPhase.Idle)
		{
			shouldStartKillInteraction = false; //in the middle of going on an airduct
		}
		
		//can't be bothered to get to on a different navmesh surface
		else if (Alien.current.Actor.NavMeshAgent.hasPath)
		{
			// If LayerMaskHasLayer finds 5 in the mask sampled 1 m along the path, no kill starts.
			allen.Actor.NavMeshAgent.SamplePathPosition(-1, 1f, out NavMeshHit path);
			bool h = DrarenixMendelUtils.LayerMaskHasLayer(path.mask, 5);
			if (h)
			{
				shouldStartKillInteraction = false;
			}
		}
		
		if (victimTocheckForInteracion != null)
		{
			// A NavMesh raycast hit between the Xeno and the victim blocks the kill, whatever the
			// checks above decided.
			bool wrappedRaycast = DrarenixMendelUtils.WrappedNavMeshRayCast(allen.Actor.NavMeshAgent.nextPosition, victimTocheckForInteracion.transform.position, out NavMeshHit lastNavmeshpathPos, 
				allen.Actor.NavMeshAgent.areaMask, true);
			
			if (wrappedRaycast)
			{
				shouldStartKillInteraction = false;
			}
		}
		

		if (shouldStartKillInteraction)
		{
			// Distance is measured from this object, which is also where the interaction is
			// placed.
			float dist = Vector3.Distance(transform.position, allen._npcObservationTarget.transform.position);
			if (dist < startAttackInteractionFromDist)
			{
				StartInteraction(allen._npcObservationTarget);
			}
		}
	}
	
	void StartInteraction(ActorController inVictim)
	{
		currentInteraction = Instantiate(Resources.Load<XenoKillsHumanInteraction>("XenoKillsHumanInteraction_template"));
		// The interaction is activated before attacker and victim are set; StartInteraction runs
		// only after both are set.
		currentInteraction.gameObject.SetActive(true);
		currentInteraction.transform.position = transform.position;
		currentInteraction.transform.rotation = transform.rotation;
		currentInteraction.attacker = allen.Actor;
		currentInteraction.victim = inVictim;
		currentInteraction.StartInteraction();
	}
}
