/*
 * Finds the point on the NPC's TargetLocation closest toward the NPC, passing a waypoint offset of
 * -1, and stores it in closestPositionOnPath. SetHasPath reports whether a point was found. With
 * no TargetLocation the point stays null and SetHasPath is not called.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using TalvaTix;

public class ScanForPath : ActionBase<NPCContext>
{
    public override void Execute(NPCContext context)
    {
        // Debug this executed action
        context.npc.DebugExecutedAction(this, context);

        NPCContext c = context;
        c.closestPositionOnPath = null;

        MapLocation targetLocation = c.TargetLocation;

        if (targetLocation != null)
        {
            int waypointIndexOffset = -1;
            c.closestPositionOnPath = targetLocation.GetClosestPointTowards(c.self.position, waypointIndexOffset);
            if (c.closestPositionOnPath != null)
                c.npc.SetHasPath(true);
            else
                c.npc.SetHasPath(false);
        }
    }
}
