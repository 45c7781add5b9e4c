using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;

public sealed class HasAlien : ContextualScorerBase
{
	[ApexSerialization]
	public float dangerThreshold = 0.9f;

	/// <summary>
	/// Scores this instance.
	/// </summary>
	/// <param name="context">Context.</param>
	public override float Score(IAIContext context)
	{
        NPCContext npcContext = (NPCContext)context;

        // If stowed in a hiding spot, ignore the alien
        if(npcContext.npc.IsInHidingSpot)
            return 0f;


        if (Alien.current == null)
            return 0f;

        // Guess that brings back the detection of bot when near alien each frame:
        if (!Alien.current.hibernating && Alien.current.CanYouSee(npcContext.npc.transform.position, 22f)) { 
            npcContext.npc.AlienSeen = 3;
            npcContext.UpdateDangerLevel(10f, false);
            npcContext.npc.AddAdrenaline(30f);
        }

        if (npcContext.dangerLevel > dangerThreshold)
        {
            npcContext.wasLockedHidingBecauseHasAlienLast = true;       // Update info
            
            npcContext.npc.AddAdrenaline(2.5f);
            return score;
        }
        else
        {
            npcContext.wasLockedHidingBecauseHasAlienLast = false;      // Update info

            return 0f;

        }
	}
}
