/*
 * Keeps the sibling NavMeshAgent enabled only while this component is enabled, and forwards Move
 * destinations to it.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCAIMovement : MonoBehaviour
{
	private NavMeshAgent _navMeshAgent;

	// Use this for initialization
	void Awake()
	{
		_navMeshAgent = this.GetComponent<NavMeshAgent>();
	}

	private void OnEnable()
	{
		_navMeshAgent.enabled = true;
	}

	private void OnDisable()
	{
		_navMeshAgent.enabled = false;
	}

	public void Move(Vector3 destination)
	{
		_navMeshAgent.SetDestination(destination);
	}
}
