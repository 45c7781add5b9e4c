/*
 * Advances an NPC along its Instructions list of waypoints each tick, targeting the first
 * instruction's central position. It holds the NPC in place via WayBlockedByDoorTick when that
 * instruction is not navigable, or when the path is much longer than the straight line and a
 * closed door is near. Within 0.25 m it drops the first instruction unless a NavMesh raycast to
 * the second reports true. It then moves the NPC, updates the danger level and sets the speed.
 */
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine.AI;
using UnityEngine.UI;
using TalvaTix;
using TalvaTix.Utilities;

public class MoveToNavArea : ActionWithOptions<Vector3>
{
	public override void Execute(IAIContext context)
	{
		NPCContext npcContext = (NPCContext)context;
		// Debug this executed action
		npcContext.npc.DebugExecutedAction(this, context);

        // Instructions must hold at least one entry here, since index 0 is read without a count
        // check.
        Vector3 targetPos = npcContext.npc.Instructions[0].CentralPosition;

        float THRESHOLD = 0.25f;

        float distLeft = Vector3.Distance(npcContext.npc.transform.position, targetPos);
        if (MendelDebug.DoHeavyLogging)
            Debug.Log("MoveToNavArea " + npcContext.navAgent.name + " dist left:" + distLeft);

        bool directPathToNextPointIsBlocked = false;

        bool canNav = DrarenixMendelUtils.CanNavigateTo(npcContext.npc.Actor.NavMeshAgent, npcContext.npc.Instructions[0].transform.position);
        if (!canNav)
        {
            directPathToNextPointIsBlocked = true;
        }

        // Realism
        float realPathLenToTarget = DrarenixMendelUtils.CalculatePathLen(DrarenixMendelUtils.cachedPathUsedForCanNavTo.corners);
        // Detour test: a 12 m path against a 6 m straight line exceeds 6 + 5, so a closed door
        // returned by GetACloseDoorThatsClosed marks the way blocked. A 10 m path would not.
        float directDistanceToTarget = Vector3.Distance(npcContext.npc.transform.position, npcContext.npc.Instructions[0].transform.position);
        if (realPathLenToTarget > directDistanceToTarget + 5 && PoweredDoor.GetACloseDoorThatsClosed(npcContext.npc.transform.position) != null)
        {
            directPathToNextPointIsBlocked = true;
        }
        
        // A stopped NPC never takes this branch, so it keeps the waypoint as its target.
        if ( directPathToNextPointIsBlocked  && !npcContext.npc.Stopped) // if shut doors
        {
            Debug.Log("MoveToNavArea - " + npcContext.npc.Actor.name + " PATH BLOCKED (directPathToNextPointIsBlocked)");
            targetPos = npcContext.npc.transform.position;
            npcContext.npc.WayBlockedByDoorTick();
        }

        // distLeft was measured to the first instruction's central position before any blocked
        // handling, so arrival is judged by that distance even when targetPos now holds the NPC's
        // own position.
        if (distLeft < THRESHOLD)
		{
            NavMeshHit hit;
            bool nextPointToNextOfThatIsBlocked = false;
            if (npcContext.npc.Instructions.Count > 1)
            {
                // With only one instruction left this stays false, so the last waypoint is
                // removed.
                nextPointToNextOfThatIsBlocked = DrarenixMendelUtils.WrappedNavMeshRayCast(npcContext.npc.Instructions[0].transform.position, npcContext.npc.Instructions[1].transform.position, out hit);
            }


            if (nextPointToNextOfThatIsBlocked) // if shut doors
            {
                Debug.Log("MoveToNavArea - " + npcContext.npc.Actor.name + " PATH BLOCKED (nextPointToNextOfThatIsBlocked)");
                npcContext.npc.WayBlockedByDoorTick();
            }

            if (!nextPointToNextOfThatIsBlocked)
            {
                Debug.Log("MoveToNavArea " + npcContext.navAgent.name + " within " + THRESHOLD + "m of waypoint. Deleting.");

                npcContext.npc.Instructions.RemoveAt(0);

            }

            // Returns without calling MoveTo once the last waypoint has been removed.
            if (npcContext.npc.Instructions.Count == 0)
            {
                Debug.LogWarning("MoveToNavArea " + npcContext.navAgent.name + " Early outting from MoveToNavArea - ran out of Instructions this tick");
                return;
            }
            
            // Reaching a waypoint retargets to the new first instruction, which replaces any
            // hold-in-place target set above.
            targetPos = npcContext.npc.Instructions[0].CentralPosition;
        }

		// Move
		npcContext.npc.MoveTo(targetPos);
        npcContext.CalcAndUpdateDangerLevel();

        npcContext.npc.Speed = npcContext.CalculateComplicatedActorSpeed();

    }
}
