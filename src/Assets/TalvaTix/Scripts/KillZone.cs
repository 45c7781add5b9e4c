using LannovanRandomUtils;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

#pragma warning disable 0649


public class KillZone : TalvaTix.ExtendedBehavior, IOnInspectorGUI
{
	[System.NonSerialized]
    public List<TalvaTix.Waypoint> killPositions;
	/// <summary>
	/// Counts how many of this zone's trigger colliders each humanoid collider is inside, so only
	/// the first enter and the last exit change the NPC's zone.
	/// </summary>
	Dictionary<Collider, int> enterExitCounts = new Dictionary<Collider, int>();
	public bool doDisableRend = true;
	
    private void Awake( )
    {
        killPositions = GetComponentsInChildren<TalvaTix.Waypoint>( ).ToList( );
		Collider[] foundColliders = GetComponentsInChildren<Collider>(true);
    }
	
		
	private void OnTriggerEnter(Collider inColl)
	{
		// we only want to find colliders with HitCollider -> are humanoids
		if (!inColl.GetComponent<TalvaTix.HitCollider>()) return;
		
		// Initially set not in a KillZone
		if (!enterExitCounts.ContainsKey(inColl))
			enterExitCounts.Add(inColl, 0);		
		
		// increment the counter whenever entering a killzone
		enterExitCounts[inColl]++;
		// Counter has to be updated before calling trysetkillzone where it may be accessed!
		if (enterExitCounts[inColl] == 1)
		{
			TrySetKillZone(inColl, this);
		}
	}

	private void OnTriggerExit(Collider inColl)
	{
		// we only want to find colliders with HitCollider -> are humanoids
		if (!inColl.GetComponent<TalvaTix.HitCollider>()) return;
		
		// Assumes a matching enter was recorded; an exit without one throws KeyNotFoundException.
		enterExitCounts[inColl]--;
		if (enterExitCounts[inColl] == 0)
		{
			TrySetKillZone(inColl, null);
		}
	}
	
	/// <summary>
	/// Only NPCs are affected; colliders with no ActorController or a non-NPC AI controller are
	/// ignored.
	/// </summary>
	void TrySetKillZone(Collider other, KillZone toWhat)
	{
		TalvaTix.ActorController ac = other.gameObject.GetComponentInParent<TalvaTix.ActorController>();
		
		if (ac == null)
			return;

		NPC npc = ac.AIController as NPC;

		if (npc == null)
			return;
		Debug.Log("KillZone:"+npc.Actor.name+" now on killzone:" + toWhat);
		npc.myKillZone = toWhat;
		
	}
	
	private void Start( )
	{
		if (doDisableRend)
		{
			ToggleVisual(false);
		}
	}
	/// <summary>
	/// Inactive children are not found, so their renderers keep their state.
	/// </summary>
	public void ToggleVisual(bool toggleTo)
	{
		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mr in mrs)
		{
			mr.enabled = toggleTo;
		}
	}
}
