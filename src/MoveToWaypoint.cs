/*
 * Every frame, points this object's NavMeshAgent at the goal's current position.
 */
using UnityEngine;
using UnityEngine.AI;

public class MoveToWaypoint : MonoBehaviour
{

    public Transform goal;

    void Update()
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        agent.destination = goal.position;
    }
}
