/*
 * Asset that keeps one record per source animation clip, pairing it with its generated mirrored
 * copy and the time it was last generated. Callers register a clip with AddIfNotExist before
 * reporting a copy with WasGenerated, since WasGenerated only updates an existing record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class MirroredAnimationRecord
{
	public string origNameForDebug;
	public AnimationClip originalAnimation;
	public AnimationClip mirroredAnimation;
	/// <summary>
	/// DateTime.Now ticks in local time, in 100-nanosecond units.
	/// </summary>
	public long ticsLastMirrored;
}

[CreateAssetMenu]
public class GenericAnimationsNeedingMirroredCopiesRegistry : ScriptableObject
{
	[Header("NOTE this registry class is not really used properly, all animations are not here!")]
	public List<MirroredAnimationRecord> records = new List<MirroredAnimationRecord>();

	/// <summary>
	/// Loads the asset from a Resources folder by name on every access. Nothing is cached here.
	/// </summary>
	public static GenericAnimationsNeedingMirroredCopiesRegistry Resource => Resources.Load<GenericAnimationsNeedingMirroredCopiesRegistry>("GenericAnimationsNeedingMirroredCopiesRegistry");

	public void WasGenerated(AnimationClip origClip, AnimationClip copiedClip)
	{
		// SingleOrDefault throws if two records share this original clip.
		MirroredAnimationRecord found = records.SingleOrDefault(x => x.originalAnimation == origClip);
		found.ticsLastMirrored = DateTime.Now.Ticks;
		found.mirroredAnimation = copiedClip;
	}
	/// <summary>
	/// Returns true only when a new record was appended. An existing record is left untouched.
	/// </summary>
	public bool AddIfNotExist(AnimationClip origClip)
	{
		MirroredAnimationRecord found = records.SingleOrDefault(x => x.originalAnimation == origClip);
		if (found == null)
		{
			found = new MirroredAnimationRecord();
			found.originalAnimation = origClip;
			found.origNameForDebug = origClip.name;
			records.Add(found);
			return true;
		}

		return false;
	}
}
