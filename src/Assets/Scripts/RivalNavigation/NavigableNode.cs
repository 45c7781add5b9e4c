/*
 * A scene point for navigation whose position is its transform's position. NavigableNodeRoot
 * assigns its Root and fills its Neighbors list, and in the editor it is drawn as a sphere.
 */
namespace TalvaTix {
	using UnityEngine;
	using UnityEngine.AI;
	using System.Collections.Generic;

	public class NavigableNode : ExtendedBehavior, IValidatable {

		public NavigableNodeRoot Root;
		public MapLocation Location;

		public Vector3 CentralPosition
		{
			get{
				return transform.position;
			}
		}

		public Transform CentralTransform
		{
			get{
				return transform;
			}
		}

		/// <summary>
		/// Filled only by the root's rebuild, which clears the list before adding, so entries are
		/// other nodes under the same root.
		/// </summary>
		public List<NavigableNode> Neighbors = new List<NavigableNode>();

		private void OnDrawGizmos()
		{
			Gizmos.DrawSphere(transform.position, 0.5f);
		}

		public void AssertVariableDataIsValid()
		{
			// Inactive nodes are not checked, so disabled areas never raise a validator issue.
			if (gameObject.activeInHierarchy == false) {
				return;
			}

			NavMeshHit navMeshHit = new NavMeshHit();
			// The mask starts with every area bit set (-1) and XORs out the "airduct" bit. For
			// example, if that area has index 3, the mask becomes ~8. A point that stands only on
			// airduct navmesh is then reported as off the mesh.
			int options = -1;
			options ^= 1 << NavMesh.GetAreaFromName("airduct");
			// The point must lie within 0.1 units of a matching navmesh surface.
			bool gotHit = NavMesh.SamplePosition(transform.position, out navMeshHit, 0.1f, options);
			if (gotHit == false) {
				ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + " Area " + transform.name + " is not on a navmesh!", this);
			}
		}

		public void A_Star(NavigableNode from, NavigableNode to)
		{
			List<Node> open = new List<Node>();
			List<Node> closed = new List<Node>();

			Node node = new Node(from);
			open.Add(node);

			while (open.Count > 0) {
				node = open[0];
				open.Remove(node);
				closed.Add(node);
				if (node.Area.Neighbors == null || node.Area.Neighbors.Count == 0) {
					continue;
				}
				for (int i = 0; i < node.Area.Neighbors.Count; i++) {

				}
			}

		}

		public class Node
		{
			public NavigableNode Area;
			public Node Parent;
			public Node(NavigableNode area)
			{
				Area = area;
			}
		}

	}
}
