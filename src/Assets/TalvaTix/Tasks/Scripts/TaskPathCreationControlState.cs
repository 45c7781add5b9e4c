/*
 * Handles touch input on the map view: it builds a task pathway over NavigableNodes, and otherwise
 * pans and zooms. A single finger-0 touch on a TOUCH_ELEMENT object whose parents hold a
 * TaskCreationHelper makes that helper active and clears its pathway. While the finger moves, the
 * raycast point under the touch extends or trims that pathway, and releasing the finger calls
 * CreatePathway. Without an active helper, moving pans the camera, pinching zooms, and a
 * two-finger swipe changes the view. CleanUpDataForTouch resets the shared per-touch fields after
 * every finger-0 release.
 */
using PMobile.MultiTouch;
using UnityEngine;

namespace TalvaTix
{
	public class TaskPathCreationControlState : TouchControlState
	{
		private TaskCreationHelper _taskCreationHelper;
		private NavigableNode _navigableAreas;
		private NavigableNode _previousNavigableArea;
		private GameObject _previousGO;
		private MapGameView mapView;
		private NavigableNodeRoot _navigableAreaRoot;
		private GameObject _debugDrawingSphere;
		/// <summary>
		/// Bit mask of the TOUCH_ELEMENT layer, used by the raycast in OnTouchBegin.
		/// </summary>
		private LayerMask TOUCH_ELEMENT_MASK = (1 << LayerMask.NameToLayer("TOUCH_ELEMENT"));

		/// <summary>
		/// Read afresh on every use, so it always follows the current view.
		/// </summary>
		public Camera MapCamera { get { return MendelTools.GameViewController.CurrentView.GameViewCamera; } }

		public override void Enter(TouchControls ctrl)
		{
			base.Enter (ctrl);

			if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) return;
		
			// get mapview if currentview supports zoom and panning
			if (MendelTools.GameViewController.CurrentView.GetType() == typeof(MapGameView))
				mapView = (MapGameView)MendelTools.GameViewController.CurrentView;
			else
			{
				// Only an exact MapGameView type enables panning and zooming; any other type,
				// subclasses included, leaves mapView null.
				mapView = null;
				Debug.LogWarning(LogText.System("Zoom and panning is supported only with MapGameView!, use the updated MapViewPrefab!"));
			}
		}

		public override void OnTouchBegin(TouchTracker touch)
		{
			if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) return;
			// Path editing starts only when finger 0 is the only touch.
			if (touch.FingerId == 0 && Control.AliveTouchTrackerCount == 1)
			{
			
				DrawDebugSphere(touch);

				// True only when the ray hits a different object than _previousGO, which is null
				// at the start of each touch after cleanup.
				if (CheckTouchingNewGameObject(touch, TOUCH_ELEMENT_MASK))
				{
					Debug.Log(touch.Position + " " + _previousGO.name);
					// A helper found in the parents becomes the active one, and its pathway starts
					// empty.
					if (CheckTouchingElement(touch.FingerId))
						_taskCreationHelper.pathway.Clear();
				}
			}
		}

		public override void OnTouchMoved(TouchTracker touch)
		{
			if (touch.FingerId == 0)
			{
				// draw cute spheres around on the map's view-area where-ever user touches
				DrawDebugSphere(touch);
			
				// With an active helper, the sphere's position drives path building; if the
				// raycast missed, the sphere keeps its last position.
				if (_taskCreationHelper != null)
					FindNearestNavigableArea(DebugSphere.transform.position);
										// pan view on the map view if not drawing pathway
				else if (mapView != null && !mapView.FullyZoomedOut && Control.AliveTouchTrackerCount == 1 && touch.TimeFromStart > 0.1f) 
					mapView.MoveCamera(-touch.PositionDelta * Time.deltaTime);
			}
		}

		public override void OnPinch(float pinchdelta)
		{
			// Zooming needs no active helper and a MapGameView; the pinch delta is scaled by frame
			// time and by 0.2.
			if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) return;
		
			// we are not drawing anything right now so we can zoom in/out on the mapview
			if (_taskCreationHelper == null && mapView != null)
				mapView.ApplyZoom(pinchdelta * Time.deltaTime * 0.2f);
			return;
		}

		public override void OnSwipe(TouchTracker touch)
		{
			// With two touches, the view switches only when the scaled swipe delta's y component,
			// multiplied by 100, exceeds 20.
			if (Control.AliveTouchTrackerCount == 2)
			{
				Debug.Log("swipe");
				if ((ScaleToScreen(touch.PositionDeltaFromStart) *100).y > 20)
					MendelTools.GameViewController.FindAndSetAmandaView();
			}
		}

		public override void OnTouchEnd(TouchTracker touch)
		{
			if (touch.FingerId == 0)
			{
				DrawDebugSphere(touch);
				// create the pathway, then disable drawing sphere and clean data
				if (_taskCreationHelper != null)
					_taskCreationHelper.CreatePathway();

				// Runs even when no helper was active, so every finger-0 release resets the
				// per-touch state.
				CleanUpDataForTouch();
			}
		}

		private void DrawDebugSphere(TouchTracker touch)
		{
			Ray r = MapCamera.ScreenPointToRay(touch.Position);
			RaycastHit hit = new RaycastHit();
			
			// Mask -1 hits every layer, but the debug sphere's collider is disabled and so never
			// blocks the ray.
			if (Physics.Raycast(r.origin, r.direction, out hit, 1000, -1) && touch.FingerId == 0)
			{
				if (!DebugSphere.activeInHierarchy) { DebugSphere.gameObject.SetActive(true); }
				DebugSphere.transform.position = hit.point;
			}
		}

		private void FindNearestNavigableArea(Vector3 touchPosition)
		{
		
			// On the first move of a touch, the search seeds from the nearest root area and does
			// not add it to the pathway.
			if (_previousNavigableArea == null)
			{
				// first go through the world root areas instead of areas themselves, finding closest one.
				float mindist = float.PositiveInfinity;
				for (int i = 0; i < RootNavigableArea.Areas.Length; i++)
				{
					NavigableNode sub = RootNavigableArea.Areas[i];
					float dist = Vector3.Distance(sub.CentralPosition, touchPosition);
					if (mindist > dist)
					{
						mindist = dist;
						_navigableAreas = sub;
					}
				}
				_previousNavigableArea = _navigableAreas;
			}
			else
			{
				// On later moves, the candidates are the current node's neighbours plus nodes
				// already in the pathway.
				float mindist = float.PositiveInfinity;
				NavigableNode currentNode = _previousNavigableArea;
				// search for the closest navigable node closest to current touch position.
				for (int i = 0; i < currentNode.Neighbors.Count; i++)
				{
					NavigableNode node = currentNode.Neighbors[i];
					float dist = Vector3.Distance(node.CentralPosition, touchPosition);
					if (mindist > dist)
					{
						mindist = dist;
						_navigableAreas = node;
					}
				}
				for (int i = 0; i < _taskCreationHelper.pathway.Count; i++)
				{
					NavigableNode node = _taskCreationHelper.pathway[i];

					// The factor is 3 for the last entry, 2 for the one before it, and 1 for older
					// entries; e.g. with 5 entries, i=4 gives 3, i=3 gives 2, i=0..2 give 1, so
					// recently added nodes are harder to reselect.
					float pathImportanceFactor = 3 - (_taskCreationHelper.pathway.Count - i);
					if (pathImportanceFactor < 0)
						pathImportanceFactor = 0;
					pathImportanceFactor += 1;
					// search for the closest navigable node closest to current touch position.
					float dist = Vector3.Distance(node.CentralPosition, touchPosition);

					dist *= pathImportanceFactor;
					if (mindist > dist)
					{
						mindist = dist;
						_navigableAreas = node;
					}
				}
				// The pathway changes only when the best weighted distance beats the distance to
				// the current node; with no candidates, mindist stays infinite and nothing
				// changes.
				float distToCurrentNode = Vector3.Distance(currentNode.CentralPosition, touchPosition);
				// found a closest navigable area then add it to the _taskCreationHelper.pathway
				if (_navigableAreas != null && mindist < distToCurrentNode) 
				{
					// our finger has 'gone back' to already chosed position, remove overshoot areas. 
					if (_taskCreationHelper.pathway.Contains(_navigableAreas))
					{
						// Trims everything after the chosen node: with [A,B,C,D] and B chosen, idx
						// is 2 and count is 2, which leaves [A,B].
						int idx = _taskCreationHelper.pathway.IndexOf(_navigableAreas) + 1;
						int count = _taskCreationHelper.pathway.Count - idx;
						_taskCreationHelper.pathway.RemoveRange(idx, count);
					}
					else
						_taskCreationHelper.pathway.Add(_navigableAreas);
					_previousNavigableArea = _navigableAreas;
				}
			}
		}

		private bool CheckTouchingNewGameObject(TouchTracker touch, LayerMask targetMask)
		{
			Ray r = MapCamera.ScreenPointToRay(touch.Position);
			RaycastHit hit = new RaycastHit();

			// layermask for items we can touch...
			if (Physics.Raycast(r.origin, r.direction, out hit, 1000, targetMask))
			{
				// Hitting the same object again returns false, so a touch re-selects nothing while
				// it stays on one element.
				if (_previousGO == null || _previousGO != hit.collider.gameObject)
				{
					_previousGO = hit.collider.gameObject;
					return true;
				}
			}
			return false;
		}

		private bool CheckTouchingElement(int fingerID)
		{
			// Relies on _previousGO having just been set by CheckTouchingNewGameObject.
			TaskCreationHelper helper = _previousGO.GetComponentInParent<TaskCreationHelper>();

			if (helper != null)
			{
				_taskCreationHelper = helper;
				return true;
			}
			return false;
		}

		private bool CheckTouchingNavigableZone(int fingerID)
		{
			NavigableNode node = _previousGO.GetComponentInParent<NavigableNode>();

			if (node != null)
			{
				_navigableAreas = node;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The result is cached after the first successful lookup; while no root exists, every
		/// access searches again.
		/// </summary>
		public NavigableNodeRoot RootNavigableArea { get {
				if (_navigableAreaRoot == null) 
					_navigableAreaRoot = Object.FindObjectOfType<NavigableNodeRoot>();
				return _navigableAreaRoot;
			} }
		/// <summary>
		/// Created lazily, with its collider disabled so raycasts from DrawDebugSphere pass through
		/// it.
		/// </summary>
		public GameObject DebugSphere { get{ if (_debugDrawingSphere==null) {
					_debugDrawingSphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
					Collider coll = _debugDrawingSphere.GetComponent<Collider>();
					coll.enabled = false;
				} return _debugDrawingSphere; } }

		/// <summary>
		/// Hides the sphere and clears the helper, the last touched object and both navigation
		/// fields, so the next touch starts again from a root area.
		/// </summary>
		public void CleanUpDataForTouch()
		{
			if (DebugSphere.activeInHierarchy) { DebugSphere.gameObject.SetActive(false); }
			_taskCreationHelper = null;
			_previousGO = null;
			_previousNavigableArea = null;
			_navigableAreas = null;
		}
	}
}
