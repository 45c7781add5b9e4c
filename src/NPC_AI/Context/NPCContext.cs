/*
 * Holds per-NPC AI state for scorers and actions: navigation lists, hiding-spot bookkeeping and a
 * smoothed danger level. Danger is either derived from the distance to the closest unseen position
 * or pushed in by callers through UpdateDangerLevel, and it in turn sets the NPC's speed through
 * CalculateComplicatedActorSpeed. Leaving a hiding spot frees that spot and drops the matching
 * mount target. A spot can also be blacklisted for ten seconds by a coroutine that runs on the
 * NPC.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using TalvaTix;
using System.Collections;


public sealed class NPCContext : IAIContext
{
    public NPCContext(NPC npc)
    {
        this.npc = npc;
        alien = new List<GameObject>();
        sampledPositions = new List<Vector3>();
		breadCrumbs = new List<Vector3>();
    }

	public List<HidingSpot> tempBlackListedHidingSpots = new List<HidingSpot>();
    public float timeLastEnteredHidingSpot;
    /// <summary>
    /// Reports zero unless the chosen spot's current occupier is this NPC, so an old entry time is
    /// ignored once the spot is vacated.
    /// </summary>
    public float TimeBeenInHidingSpot { 
        get {
            if (recentHidingThought == null || recentHidingThought.chosenHidingSpot == null || recentHidingThought.chosenHidingSpot.currentOccupierInside != npc)
                return 0f;
            return Time.time - timeLastEnteredHidingSpot;
        } 
    }
    public WantsToHideThought recentHidingThought;

    public bool wasLockedHidingLast;
    public bool wasLockedHidingBecauseHasAlienLast;

    public NPC npc { get; private set; }

    public Transform self { get { return npc.Actor.transform; } }

    public NavMeshAgent navAgent { get { return npc.Actor.NavMeshAgent; } }

    public List<GameObject> alien { get; private set; }

	public List<Vector3> breadCrumbs { get; private set; }

    public List<Vector3> sampledPositions { get; private set; }

    public Vector3? closestUnseenPosition { get; set; }

	public float CalculateComplicatedActorSpeed()
	{
		float s;

        // Higher danger means slower movement: danger 0 gives MaxSpeed and 1 gives MinSpeed, and
        // because Lerp clamps t, danger above 1 still gives MinSpeed.
        s = Mathf.Lerp(npc.MaxSpeed, npc.MinSpeed, dangerLevel);


        return s;
	}


    public void CalcAndUpdateDangerLevel()
    {
        float newDangerLevelByClosestDistanceToHiddenArea = 0f;
        if (closestUnseenPosition != null)
        {
            // InverseLerp(10, 1, d) maps 10 units or more to 0 and 1 unit or less to 1; for
            // example, a distance of 5.5 gives 0.5.
            newDangerLevelByClosestDistanceToHiddenArea = Mathf.Clamp01(Mathf.InverseLerp(10, 1, Vector3.Distance(self.position, closestUnseenPosition.Value)));
        }

        // With no unseen position the target is 0, so danger decays toward zero.
        UpdateDangerLevel(newDangerLevelByClosestDistanceToHiddenArea, false);

    }

	public float dangerLevel { get; private set; }
	public MapLocation TargetLocation { get; set; }
    public Vector3? closestPositionOnPath { get; set; }

    public void SetDangerLevel(float value)
	{
		if (dangerLevel != value)
        {
            float oldValue = dangerLevel;
            dangerLevel = value;
            
            if (npc.doDebugDangerLevel)
                Debug.Log("SetDangerLevel " + npc.Actor.name + " " + value);
        }
    }

    public void HardUpdateDangerLevel(float value)
    {
        SetDangerLevel(value);
    }

	public void UpdateDangerLevel(float value, bool add)
	{
        if(add)
        {
            // Additive updates are not clamped, so danger can exceed 1.
            SetDangerLevel(dangerLevel + value);
        }
		else
		{
			// The result keeps fraction t of the old level, so a rising target closes 90% of the
			// gap and a falling one closes half; for example, from 0 toward 10 the danger becomes
			// 9.
			float t = value > dangerLevel ? 0.1f : 0.5f;
			SetDangerLevel(Mathf.Lerp(value, dangerLevel, t));
		}
	}

    public void GetOutOfHidingSpot()
    {
        Debug.Log(LogText.AI((npc.gameObject.name + " leaving shelter")), npc);
        if (recentHidingThought != null && recentHidingThought.chosenHidingSpot != null)
        {
            if (recentHidingThought.chosenHidingSpot.mountable != null)
            {
                // Clears the mount target only if it still points at this spot's mountable,
                // leaving any other target untouched.
                if (npc.Actor.Mounter.targetMountable == recentHidingThought.chosenHidingSpot.mountable)
                {
                    npc.Actor.Mounter.targetMountable = null;
                }
            }
            recentHidingThought.chosenHidingSpot.currentOccupierInside = null;
        }
        else
        {
            Debug.LogError(LogText.AI(GetType().Name + "Not in a hiding spot"), npc);
        }
        // Runs whether or not a hiding spot was recorded.
        npc.SetScared(false);
        npc.StoppedHiding();
    }
    
    public void OnReset()
    {
        TargetLocation = null;
        if(recentHidingThought != null)
        {
            recentHidingThought.End("RESET");
        }

    }

    public void AddCurrentHidingSpotToTempBlackList()
    {
        // Needs recentHidingThought and its chosen spot to be set.
        tempBlackListedHidingSpots.Add(recentHidingThought.chosenHidingSpot);
        npc.StartCoroutine(RemovingFromBlacklistSoon(recentHidingThought.chosenHidingSpot));
    }

    IEnumerator RemovingFromBlacklistSoon(HidingSpot badSpot)
    {
        yield return new WaitForSeconds(10f);
        // Remove drops a single entry, so a spot blacklisted twice stays listed until both
        // coroutines finish.
        tempBlackListedHidingSpots.Remove(badSpot);
    }
}
