/*
 * Keeps a hiding thought alive for the NPC. When recentHidingThought is null,
 * WantsToHideThought.GetNewThought supplies one, and every run, including that one, renews it.
 */
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine.AI;
using UnityEngine.UI;
using TalvaTix.Utilities;
using TalvaTix;

public class RunAndHide : ActionBase<NPCContext>
{
    
    public override void Execute(NPCContext context)
    {
        context.npc.DebugExecutedAction(this, context);
        if (context.recentHidingThought == null)
        {

            context.recentHidingThought =  WantsToHideThought.GetNewThought(context);
            Debug.Log(context.npc.Actor.name + " new WantsToHideThought fromcommand:" + context.npc.HideCommandFromPCActive);
        }
        context.recentHidingThought.Renew();

    }

}
