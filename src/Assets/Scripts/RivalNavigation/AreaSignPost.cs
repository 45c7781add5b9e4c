/*
 * Pairs a navigable node with an integer distance.
 */
namespace TalvaTix {
	using UnityEngine;
	using UnityEngine.AI;

	public class AreaSignPost
	{
		public NavigableNode areaLink;
		public int Distance;
	}
}
