/*
 * An NPC's wish to hide lives on a temporary GameObject that survives only while Renew keeps being
 * called. GetNewThought creates it and picks a hiding spot. Each Renew drives the NPC toward the
 * spot, re-picks the spot when it is missing or seen by the alien, and claims or releases the
 * spot's occupier slot. When renewals stop, End takes a living NPC out of hiding, resets danger
 * and state, and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalvaTix;
using UnityEngine;


// hider thought.


public class WantsToHideThought : MonoBehaviour {
	public float gotThoughtAtTime;

	public bool gotThoughBecauseAmandaCommand;

	public HidingSpot chosenHidingSpot;
	public NPCContext npcContext;

	public float arbitraryResettableGetOutTimer = 0;

	float lastRenewed = 0;
	bool startBeenRunOnce = false;

	void Start () {
		StartCoroutine(ValidityChecking());
	}
	IEnumerator ValidityChecking() {
		while(true) {
			var timeSinceLastRenewed = Time.time - lastRenewed;
			// lastRenewed starts at 0, so the thought ends on the first check after Time.time
			// passes 1.1 unless Renew was called first; End destroys the object, which stops this
			// loop.
			if(timeSinceLastRenewed > 1.1f) {
				End("NotRenewed");
			}
			yield return null;
		}
	}
	public void End(string reason) {
		Log("END:" + reason);
		if(npcContext.npc.Actor.IsAlive) {
			npcContext.GetOutOfHidingSpot();
			npcContext.HardUpdateDangerLevel(0);
			npcContext.npc.SetState(NPC.NPCState.Waiting);
		}
		Destroy(gameObject);
	}
	void Log(string inStr, UnityEngine.Object context = null) {
		if(context == null) context = this;
		UnityEngine.Debug.Log(LogText.AI(gameObject.name + inStr), context);
	}
	public void Renew() {
		lastRenewed = Time.time;
		// On the first call only, the NPC sees the alien and is made scared, unless hiding
		// thoughts were cleared by hand within the last 2 seconds or the hide came from a command.
		if(!startBeenRunOnce) {
			startBeenRunOnce = true;
			Log("FIRST RUN?");
			if(ForgetAllHidingThoughtsAction.TimeSinceLastManuallyNukedHidingThoughts > 2 && !gotThoughBecauseAmandaCommand) {
				npcContext.npc.NPCSeesAlien();
				npcContext.npc.SetScared(true);
			}
			npcContext.npc.SetState(NPC.NPCState.TryingToHide);
		}


		// Occupancy is tested against the spot held by npcContext.recentHidingThought.
		var reallyInChosenHidingSpotRoot = chosenHidingSpot != null && npcContext.npc.Actor.IsInHidingSpot(npcContext.recentHidingThought.chosenHidingSpot);
		if(!reallyInChosenHidingSpotRoot) {
			// When not inside, the spot is checked again and may be replaced; the flag stays false
			// in both cases.
			var valid = EnsureHaveTargetHidingSpotThatsFine();
			if(!valid) reallyInChosenHidingSpotRoot = false;
		}



		npcContext.npc.Actor.TryingToGetToHidingSpotTick(chosenHidingSpot, gotThoughBecauseAmandaCommand);
		if(chosenHidingSpot == null) return;
		// A free spot is claimed only once the NPC is actually inside it, which switches the NPC
		// to Hiding.
		if(npcContext.recentHidingThought.chosenHidingSpot.currentOccupierInside == null && reallyInChosenHidingSpotRoot) {
			npcContext.recentHidingThought.chosenHidingSpot.currentOccupierInside = npcContext.npc;
			npcContext.timeLastEnteredHidingSpot = Time.time;
			npcContext.npc.SetState(NPC.NPCState.Hiding);
			npcContext.npc.StartedHiding();
		}
		// The slot is released if this NPC holds it but is no longer inside.
		if(!reallyInChosenHidingSpotRoot && npcContext.recentHidingThought.chosenHidingSpot.currentOccupierInside == npcContext.npc) {
			npcContext.recentHidingThought.chosenHidingSpot.currentOccupierInside = null;
		}
	}
	/// <summary>
	/// When no spot is chosen or the alien can see the spot, this picks a new one near the NPC and
	/// returns false; the replacement is not checked.
	/// </summary>
	private bool EnsureHaveTargetHidingSpotThatsFine() {
		bool invalid = false;
		if(chosenHidingSpot == null) {
			invalid = true;
		} else {
			if(Alien.current.CanYouSee(chosenHidingSpot.GetSeeablePos(), 22f)) {
				invalid = true;
			}
		}
		if(invalid) {
			chosenHidingSpot = HidingSpots.GimmeHidingSpot(npcContext.npc.transform.position, npcContext.npc.Actor);
			Log("Get new hidingspot:"+chosenHidingSpot);
			return false;
		}
		return true;
	}

	public bool InTheHidingSpot { get { return chosenHidingSpot != null && chosenHidingSpot.currentOccupierInside == npcContext.npc; } }
	public float TimeSinceGotThought { get { return Time.time - gotThoughtAtTime; } }
	/// <summary>
	/// The thought gets its own new GameObject and records when it was created and whether the
	/// NPC's hide command was active.
	/// </summary>
	public static WantsToHideThought GetNewThought(NPCContext inContext) {
		var ret = new GameObject().AddComponent<WantsToHideThought>();
		ret.name = inContext.npc.Actor.name + " WantsToHideThought " + Time.frameCount;
		ret.npcContext = inContext;
		ret.gotThoughtAtTime = Time.time;
		ret.gotThoughBecauseAmandaCommand = inContext.npc.HideCommandFromPCActive;

		ret.EnsureHaveTargetHidingSpotThatsFine();

		return ret;
	}
}
