/*
 * Asset that maps bone paths to their mirror-side counterparts. It also builds the slash-separated
 * relative paths those bindings are keyed by.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class GenericRigSymmetryBindingSet : ScriptableObject
{
	[Serializable]
	public class GenericRigSymmetryBinding
	{
		public string leftSidePath;
		public string rightSidePath;
	}

	public List<GenericRigSymmetryBinding> symmetryBindings = new List<GenericRigSymmetryBinding>();

	public string hackPrefix = string.Empty;
	public string removeFromStart= string.Empty;
	public string addToStartWhenFinding = string.Empty;
	
	/// <summary>
	/// The left-side match wins, so a path listed on both sides reports Left. With no match, it
	/// returns an empty string unless givePathIfNotSymm is set, in which case it returns the input
	/// path.
	/// </summary>
	public string GetOppositeFor(string inPath, out Side side, bool givePathIfNotSymm = false)
	{
		var symL = symmetryBindings.SingleOrDefault(x=>x.leftSidePath == inPath);
		var symR = symmetryBindings.SingleOrDefault(x=>x.rightSidePath == inPath);
		if (symL != null)
		{
			side= Side.Left;
			return symL.rightSidePath;
		}
		else if (symR != null)
		{
			side = Side.Right;
			return symR.leftSidePath;
		}
		side = Side.Neither;
		if (givePathIfNotSymm)
		{
			return inPath;
		}
		return String.Empty;
	}

	/// <summary>
	/// Walks from the child up to fromParent, prepending names. For Root/Hips/Spine seen from Root,
	/// this gives "Spine", then "/Spine", then "Hips/Spine", which is the form Transform.Find
	/// accepts. If both transforms are the same, the result is empty.
	/// </summary>
	public static string GetRelativeTransformPath(Transform fromParent, Transform toChild)
	{
		Transform curr = toChild;
		string build = string.Empty;
		for(;;)
		{
			if (curr == fromParent) break;
			build = curr.name + build;
			curr = curr.parent;
			if (curr != fromParent)
			{
				build = "/" + build;
			}
		}
		return build;
	}
}
