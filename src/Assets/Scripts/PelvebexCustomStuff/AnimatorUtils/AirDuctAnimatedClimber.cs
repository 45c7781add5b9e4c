using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AirDuctAnimatedClimber : MonoBehaviour, IOnAnimatorMoveOverrider
{
	public bool IsOverriding { get; private set; }
	
	public TalvaTix.ActorAnimation_root actoranim_root;
	
	OffMeshLinkData? currentTarget;
	
	void OnEnable()
	{
		OffMeshLink[] links = GameObject.FindObjectsOfType<OffMeshLink>();
		foreach (OffMeshLink l in links)
		{
			l.startTransform.position = DrarenixMendelUtils.ClampPosToNavMesh(l.startTransform.position,true, false);
			l.endTransform.position = DrarenixMendelUtils.ClampPosToNavMesh(l.endTransform.position,true,false);
		}
	}

	// If a navmesh agent is about to go to a link to the air duct we want to override it, rather than using the navmesh
	void FixedUpdate()
	{
		if (actoranim_root == null || actoranim_root.ActorController == null) return;
		if (actoranim_root.movementToggledMode == TalvaTix.ActorMovementDriverMode.WAITING_FOR_ANIM_BEFORE_SWITCHING_TO_AGENT_FOLLOW_ANIM)
		{
			//don't do this, until the traditional mantling i built in to the agent anim follower i= doen'
			return;
		}
		
		if (IsOverriding == false && actoranim_root.ActorController.NavMeshAgent.isOnOffMeshLink)
		{
			//it is about to go on  link
			float timeSinceLastClimbing = Time.time - timestampLastEndedClimb;
			Debug.Log("timeSinceLastClimbing:"+ timeSinceLastClimbing);
			
			bool ignoreNewClimb = timeSinceLastClimbing < 0.5f ;
			if (ignoreNewClimb == false)
			{
				SetCurrentTarget(actoranim_root.ActorController.NavMeshAgent.currentOffMeshLinkData);
			}
		}
	}
	
	void SetCurrentTarget(OffMeshLinkData inData)
	{
		currentTarget = inData;
		SetOverriding(true);
	}

	void SetOverriding(bool inSetTo)
	{
		print(name + " AirDuctAnimatedClimber SetOverriding" + inSetTo);
		IsOverriding = inSetTo;
		if (IsOverriding == true)
		{
			actoranim_root.SetOnAnimatorMoveOverrider(this);
			StartCoroutine(Climbing());
		}
		else
		{
			actoranim_root.SetOnAnimatorMoveOverrider(null);
			currentTarget = null;
		}
	}

	float timestampLastEndedClimb = -1f;
	IEnumerator Climbing()
	{
		//determine up or down
		AirDuctMantlingType climbType = currentTarget.Value.startPos.y < currentTarget.Value.endPos.y? AirDuctMantlingType.JumpingUp : AirDuctMantlingType.DroppingDown;

		{ //just brackets to introduce directory of vars only used here
			
			string animnameTouse;
			MatchTargetParams matchTargetParamsTouse;
			Transform targetAnch;
			if (climbType == AirDuctMantlingType.JumpingUp)
			{
				animnameTouse = "MANTLE_UP_3_5M";
				matchTargetParamsTouse = MendelTools.GlobalGameSettings.alienJumpUpToAirDuctMatchParams;
				targetAnch = currentTarget.Value.offMeshLink.startTransform.position.y > currentTarget.Value.offMeshLink.endTransform.position.y ? 
					currentTarget.Value.offMeshLink.startTransform : currentTarget.Value.offMeshLink.endTransform;
			}
			else
			{
				animnameTouse = "MANTLE_DOWN_3_5M";
				matchTargetParamsTouse = MendelTools.GlobalGameSettings.alienJumpDownFromAirDuctMatchParams;
				targetAnch = currentTarget.Value.offMeshLink.startTransform.position.y > currentTarget.Value.offMeshLink.endTransform.position.y ? 
					currentTarget.Value.offMeshLink.endTransform : currentTarget.Value.offMeshLink.startTransform;
			}

			Debug.Log(name + " AirDuctAnimatedClimber targAnchor:" + targetAnch, targetAnch);

			//play animation from the frame corresponding to now
			actoranim_root.Animator.CrossFade(animnameTouse, 0.15f);
			yield return null;
			yield return null;
			while (actoranim_root.Animator.IsInTransition(0) == true)
			{
				yield return null;
			}
			
			matchTargetParamsTouse.targetAnchor = targetAnch; // the params are shared by every alien: set the anchor right before it is read
			AnimatorUtils.MatchTarget(actoranim_root.Animator, matchTargetParamsTouse);
			do
			{
				yield return null;
			}
			while (actoranim_root.Animator.isMatchingTarget == true);
			print("matchtarget done");
			//set the navmesh agent to where the animtion put it (after matching) so the agent doesn't jump when it resumes navigating'
			actoranim_root.ActorController.NavMeshAgent.Warp(targetAnch.position);
		}
		
		//we've set the position at the end of the climb, wait til animation completes
		for (;;)
		{
			//wait til anim ends
			AnimatorStateInfo inf = actoranim_root.Animator.GetCurrentAnimatorStateInfo(0);
			if (inf.IsName("MANTLE_UP_3_5M") == false && inf.IsName("MANTLE_DOWN_3_5M") == false) break;
			yield return null; //we're done overriding input, but the animator will crossfade not instantly, so wait a frame to put control back to the navmesh
		}
		print("mantle anim done");
		timestampLastEndedClimb = Time.time;
		SetOverriding(false);
	}
	
	
	public void OnOverridingOnAnimatorMove()
	{
		//from animator directly apply to root character
		actoranim_root.ActorController.transform.position  = actoranim_root.Animator.rootPosition;
		actoranim_root.ActorController.transform.rotation  = actoranim_root.Animator.rootRotation;
	}
}
