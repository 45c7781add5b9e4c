/*
 * Turns off NavMeshAgent obstacle avoidance for actors inside this trigger and restores it when
 * they leave. Actors that already have no avoidance are ignored on entry, and a change is applied
 * and logged only when the type actually differs.
 */
using UnityEngine;
using TalvaTix;

public class SetObstacleAvoidanceWhileInsideTrigger : MonoBehaviour {
	/// <summary>
	/// A single field shared by all actors, so an exit restores the type of the most recent actor
	/// that entered.
	/// </summary>
	public UnityEngine.AI.ObstacleAvoidanceType lastActorHadObstAvoid;
    
	private void OnTriggerEnter(Collider other) {
		
		ActorController myActorController = other.GetComponentInParent<ActorController>();
		if(myActorController==null) return;
		if(myActorController.NavMeshAgent.obstacleAvoidanceType==UnityEngine.AI.ObstacleAvoidanceType.NoObstacleAvoidance) return;
		lastActorHadObstAvoid = myActorController.NavMeshAgent.obstacleAvoidanceType;
		SetObstAvoid(myActorController, UnityEngine.AI.ObstacleAvoidanceType.NoObstacleAvoidance);
	}
	private void OnTriggerExit(Collider other) {
		ActorController myActorController = other.GetComponentInParent<ActorController>();
		if(myActorController==null) return;
		SetObstAvoid(myActorController, lastActorHadObstAvoid);
	}
	void SetObstAvoid(ActorController target, UnityEngine.AI.ObstacleAvoidanceType inType) {
		if(target.NavMeshAgent.obstacleAvoidanceType == inType) return;
		Debug.Log("SetObstacleAvoidanceWhileInsideTrigger: set "+target.name+" to " + inType);
		target.NavMeshAgent.obstacleAvoidanceType = inType;
	}
}
