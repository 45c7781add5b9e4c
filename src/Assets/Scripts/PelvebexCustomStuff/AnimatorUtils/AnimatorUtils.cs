/*
 * Unpacks a serialized MatchTargetParams into one Animator.MatchTarget call, building the weight
 * mask from its per-axis position weight and rotation weight.
 */
using UnityEngine;

public static class AnimatorUtils
{
	public static void MatchTarget(this Animator animator, MatchTargetParams matchParams)
	{
		animator.MatchTarget(
			matchParams.targetAnchor.position, 
			matchParams.targetAnchor.rotation, 
			matchParams.targetBodyPart, 
			new MatchTargetWeightMask(matchParams.positionXYZWeight, matchParams.rotationWeight), 
			matchParams.startMatchingTime, 
			matchParams.stopMatchingTIme);
	}
}
