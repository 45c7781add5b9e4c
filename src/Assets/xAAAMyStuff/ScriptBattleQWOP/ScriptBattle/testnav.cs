/*
 * Lets the editor context menu send the agent toward targetPoint's position.
 */
using UnityEngine;
using UnityEngine.AI;

public class testnav : MonoBehaviour
{
  public NavMeshAgent agent;
  public Transform targetPoint;
  [ContextMenu("test")]
  public void test()
  {
    agent.SetDestination(targetPoint.position);
  }
}
