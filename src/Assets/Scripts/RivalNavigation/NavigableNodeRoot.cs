/*
 * Collects the NavigableNode components under this object and builds their neighbor graph. The
 * Areas array is refreshed whenever children change, including in edit mode, and again at the
 * start of FillChildNavigableAreaData. That method clears every node's neighbors, links node pairs
 * through a navmesh raycast test limited by MaxNeighborDistance, and then prunes links that a
 * nearer neighbor already covers.
 */
namespace TalvaTix {
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.AI;
	using System;

	[ExecuteInEditMode]
	public class NavigableNodeRoot : ExtendedBehavior {

		public NavigableNode[] Areas = new NavigableNode[0];

		[Tooltip("Max distance considered for navigableArea to be neighbor of another.")]
		public float MaxNeighborDistance = 10.0f;

		private void OnTransformChildrenChanged()
		{
			GetNavigableAreasInChildren();
		}

		public void GetNavigableAreasInChildren()
		{
			Areas = GetComponentsInChildren<NavigableNode>();
		}

		public void FillChildNavigableAreaData()
		{

			GetNavigableAreasInChildren();
			// Clearing first keeps repeated runs from piling up duplicates, because the loop below
			// only ever adds entries.
			for (int i = 0; i < Areas.Length; i++) {
				Areas[i].Neighbors.Clear();
			}

			for (int i = 0; i < Areas.Length; i++) {
				NavigableNode navigableNode = Areas[i];
				// Root is assigned before the navmesh check, so even skipped nodes get it.
				navigableNode.Root = this;
				NavMeshHit nmHit = new NavMeshHit();
				int options = -1;
				options ^= 1 << NavMesh.GetAreaFromName("airduct");
				bool gotHit = NavMesh.SamplePosition(navigableNode.transform.position, out nmHit, 0.1f, options);

				// A skipped node keeps an empty neighbor list. It can still become another node's
				// neighbor, because the inner loop scans all Areas.
				if (gotHit == false) {
					Debug.LogError(LogText.System(GetType().Name + " Area " + navigableNode.name + " is not on a navmesh, skipping.."));
					continue;
				}

				for (int j = 0; j < Areas.Length; j++) {
					NavigableNode potentialNeighbor = Areas[j];
					if (navigableNode == potentialNeighbor) {
						continue;
					}

					NavMeshHit hit = new NavMeshHit();
					bool potentialNeighborVisible = DrarenixMendelUtils.WrappedNavMeshRayCast(navigableNode.transform.position, potentialNeighbor.transform.position, out hit, -1, true);

					// A link is made only when the wrapped raycast returns false and the reported
					// hit distance is under MaxNeighborDistance. A pair can be linked in one
					// direction only.
					if (!potentialNeighborVisible && hit.distance < MaxNeighborDistance) {
						navigableNode.Neighbors.Add(potentialNeighbor);
					}
				}
			}

			// Pruning runs area by area. Later areas test n1.Neighbors after earlier areas were
			// already pruned, so the result can depend on the order of Areas.
			for (int i = 0; i < Areas.Length; i++) {

				//Trim redundant neighbors (if area X has neighbors Y and Z, and Y has neighbor Z, remove Z as neighbor of X)
				List<NavigableNode> redundantNeighbors = new List<NavigableNode>();
				//Area = X
				for (int a = 0; a < Areas[i].Neighbors.Count; a++) {
					//Area 1 = Y
					NavigableNode n1 = Areas[i].Neighbors[a];
					for (int b = 0; b < Areas[i].Neighbors.Count; b++) {
						//Area 2 = Z
						NavigableNode n2 = Areas[i].Neighbors[b];
						if (n1 == n2) {
							continue;
						}
						//if n2 is closer to our area, continue
						if (Vector3.Distance(n2.transform.position, Areas[i].transform.position) < Vector3.Distance(n1.transform.position, Areas[i].transform.position)) {
							continue;
						}

						if (n1.Neighbors.Contains(n2)) {
							//if closer to n2 from n1, it is a redundant neighbor (remove n2 as neighbor of our area)
							if (Vector3.Distance(n1.transform.position, n2.transform.position) < Vector3.Distance(Areas[i].transform.position, n2.transform.position)) {
								redundantNeighbors.Add(n2);
							}
						}
					}
				}
				// Removal is deferred until the scans finish so the list is not changed while it
				// is iterated. A neighbor queued more than once is harmless because Remove then
				// simply finds nothing.
				for (int j = 0; j < redundantNeighbors.Count; j++) {
					Areas[i].Neighbors.Remove(redundantNeighbors[j]);
				}

			}



		}


	}

}
