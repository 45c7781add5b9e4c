/*
 * Returns the configured score when the alien has killed and zero otherwise. The context must be
 * an AlienContext.
 */
using Apex.AI;
using Apex;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;

public class AlienHasKilled : ContextualScorerBase
{
    public override float Score(IAIContext context)
    {
        AlienContext alienContext = (AlienContext)context;

        return alienContext.alien.HasKilled ? score : 0f;
    }
}
