/*
 * Picks a random horizontal offset within moveRadius of the agent, snaps it to the nav mesh and
 * sends the agent there.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;
using UnityEngine.AI;

namespace Apex.GettingStarted.AI 
{
  /// <summary>
  /// Aciton for moving to a random position generated in a <see cref="NavMeshAgent">navmesh</see> constrained area within
  /// set distance.
  /// </summary>
  public sealed class RandomMove : ActionBase<NavMeshContext> 
  {
    #region Configuration
    [ApexSerialization(defaultValue = 5f), FriendlyName("Move Radius", "The distance at which random positions are generated at")]
    public float moveRadius = 5f;
    [ApexSerialization(defaultValue = 1f), FriendlyName("Sampling Threshold", "Random point sampling threshold")]
    public float samplingThreshold = 1f;
    #endregion
    #region Overrides
    public override void Execute(NavMeshContext context)
    {
      var dir = Random.onUnitSphere * this.moveRadius;
      // Zeroing y after scaling a unit-sphere point leaves a horizontal distance anywhere from 0
      // to moveRadius.
      dir.y = 0;

      var agent = context.navAgent;

      NavMeshHit nmh;
      // If no nav mesh point lies within samplingThreshold in the agent's areas, the agent keeps
      // its current destination.
      if (NavMesh.SamplePosition(agent.transform.position + dir, out nmh, samplingThreshold, agent.areaMask))
      {
        agent.SetDestination(nmh.position);
      }
    }
    #endregion
  }
}
