/*
 * While the alien observes an NPC, each tick enables airduct entrances, switches to attack speed
 * and moves toward the observation position. Without an observation the action does nothing beyond
 * its debug call.
 */
using Apex.AI;
using Apex;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;

public sealed class AttackNPC : ActionBase
{
	int retries = 0;

	public float path_retries = 2f;

	/// <summary>
	/// Executes this action with the specified context.
	/// </summary>
	/// <param name="context">Context.</param>
	public override void Execute(IAIContext context)
	{
        AlienContext c = (AlienContext)context;
        // Debug this executed action
        c.alien.DebugExecutedAction(this, context);

        if (c.alien.HasNpcObservation)
		{
			c.alien.AreAirductEntrancesEnabled = true;
			c.alien.Actor.SetNavigationSpeed(c.alien.attackSpeed);
			c.alien.MoveTo(c.alien.NpcObservationPosition);
			if (c.alien.Actor.NavMeshAgent.isPathStale)
			{
				retries++; 
				if (retries >= path_retries)
				{
					retries = 0; 
				}
			}
		}
	}

}
