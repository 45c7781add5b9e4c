/*
 * Inspector-editable settings for one Animator target match: the body part to align, the anchor
 * whose position and rotation it aligns to, and the window and weights.
 */
using System;
using UnityEngine;

[Serializable]
public class MatchTargetParams
{
	public AvatarTarget targetBodyPart;
	public Transform targetAnchor;
    /// <summary>
    /// Normalized state time from 0 to 1. Matching runs from here to stopMatchingTIme, which
    /// defaults to 1, the end of the state.
    /// </summary>
    [Range(0f, 1f)] public float startMatchingTime;
	[Range(0f, 1f)] public float stopMatchingTIme = 1f;
	
	public Vector3 positionXYZWeight = Vector3.one;
	public float rotationWeight = 1f;
	
	public override string ToString()
	{
		return $"[MatchTargetParams]{startMatchingTime}->{stopMatchingTIme}, {targetBodyPart}, {targetAnchor.name}, poswght:{positionXYZWeight}, rotwght:{rotationWeight}";
	}
}
