/*
 * Scores whether the alien observes an NPC. An observed NPC whose current mountable carries a
 * HidingSpot component counts as unobserved. The not flag swaps the two outcomes, so the score
 * then goes to the unobserved case.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;

public sealed class HasNPC : ContextualScorerBase
{
	[ApexSerialization(defaultValue = false)]
	public bool not;

	/// <summary>
	/// Scores this instance.
	/// </summary>
	/// <param name="context">Context.</param>
	public override float Score(IAIContext context)
	{
		AlienContext c = (AlienContext)context;

        bool bAlienHasNpcObservation = c.alien.HasNpcObservation;

        if(bAlienHasNpcObservation && 
            c.alien._npcObservationTarget.Mounter != null &&
            c.alien._npcObservationTarget.Mounter.currentMountable != null &&
            c.alien._npcObservationTarget.Mounter.currentMountable.GetComponent<HidingSpot>())
        {
            bAlienHasNpcObservation = false;
        }

        if (not)
        {
            return bAlienHasNpcObservation ? 0f : score;
        }

        return bAlienHasNpcObservation ? score : 0f;
	}
}
