/*
 * Turns raw touch callbacks on the map view into three kinds of gesture: picking an actor or
 * touchable element by raycast, drawing a path of navigable nodes for a picked actor, and panning
 * or pinch-zooming the map camera. OnTouchBegin fills the per-gesture references through the Check
 * helpers, OnTouchMoved and OnTouchUpdate read them to choose between path drawing and camera
 * movement, and OnTouchEnd applies or discards the drawn path before CleanUpDataForTouch resets
 * them. Only finger 0 drives selection and drawing, while every alive touch feeds panning and
 * pinching. The static useNewPanPinch switch chooses between world-space panning and an older
 * per-frame camera drag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PMobileMT = PMobile.MultiTouch.TouchInput;
using System.Linq;
using PMobile.MultiTouch;
using TalvaTix.UI;

namespace TalvaTix.Mobile
{
    /// <summary>
    /// Keeps the state of one gesture across the begin, moved and end callbacks, so the callbacks
    /// are expected in that order for finger 0.
    /// </summary>
    public class MapViewControlState : TouchControlState
    {		

		/// <summary>
		/// When non-null under the new pan scheme, finger movement draws a path instead of panning
		/// the map.
		/// </summary>
		ActorController _touchedActor;
		/// <summary>
		/// A non-null element without an actor blocks panning only while the touch is still a valid
		/// tap.
		/// </summary>
		TouchableElement _touchableElement;
		/// <summary>
		/// Latest node picked by the path search; OnTouchEnd applies the drawn path only when this
		/// is non-null.
		/// </summary>
		NavigableNode _navigableNode;
		/// <summary>
		/// Last node accepted into the path; null means the first point has not been picked yet.
		/// </summary>
		NavigableNode _previousNavigableArea;
		/// <summary>
		/// Collider object last hit by CheckTouchingNewGameObject; hitting the same object again
		/// reports false until CleanUpDataForTouch clears it.
		/// </summary>
		GameObject _previousGO;

		/// <summary>
		/// Set on touch begin over an actor and consumed by the first move, so old drawn
		/// instructions are cleared once per gesture.
		/// </summary>
		bool _beginDraw;
		/// <summary>
		/// Lets OnTouchEnd tell a tap on an already selected actor, which cancels its orders, from
		/// a new selection.
		/// </summary>
		bool _actorWasSelectedOnTouchBegin;
		
		/// <summary>
		/// Single-bit masks built from layer names, so each raycast only hits objects on that
		/// layer.
		/// </summary>
		LayerMask TOUCH_NPC_MASK = (1 << LayerMask.NameToLayer("TOUCH_NPC"));
		LayerMask TOUCH_ELEMENT_MASK = (1 << LayerMask.NameToLayer("TOUCH_ELEMENT"));


		/// <summary>
		/// Camera of whichever view is current; RaycastToMapPlane uses the map view's own camera
		/// instead.
		/// </summary>
		public Camera MapCamera
		{
			get
			{
				return MendelTools.GameViewController.CurrentView.GameViewCamera;
			}
		}
		
		public MapGameView MapView
		{
			get
			{
				return MendelTools.GameViewController.MapGameView;
			}
		}

		/// <summary>
		/// World hit point of finger 0's last raycast; it keeps its old value when the raycast
		/// misses.
		/// </summary>
		public Vector3 TouchPostion
		{
			get;
			private set;
		}

		//Define smooth panning related stuff

		Vector2 _prevPanPos;
		/// <summary>
		/// When true, the next OnPanning call uses the current position as the previous one, giving
		/// a zero first delta.
		/// </summary>
		bool _ignorePrevPanPos;

		bool _isPinching;
		/// <summary>
		/// Pinch baseline, so zoom is computed against the pinch start rather than added up frame
		/// by frame.
		/// </summary>
		float _pinchStartdeltaBetween;
		float _pinchStartZoom;
		
		public MapViewControlState()
		{
		}
		
		/// <summary>
		/// Starts at -1 so the first pan always counts as a change of touch count.
		/// </summary>
		int _lastTouchCount = -1;
		
		/// <summary>
		/// Reused by GetAliveTouches; every caller gets this same instance, which the next call
		/// overwrites.
		/// </summary>
		List<TouchTracker> _aliveTouchesCached = new List<TouchTracker>();
	



		/// <summary>
		/// Acts only while the session is in progress and finger 0 is the sole alive touch. The NPC
		/// layer is tested first; the element layer is tested only when no new NPC object was hit.
		/// </summary>
		public override void OnTouchBegin(TouchTracker touch)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;

            if (touch.FingerId == 0 && Control.AliveTouchTrackerCount == 1)
            {
                SetTouchPosition(touch);
                if (CheckTouchingNewGameObject(touch, TOUCH_NPC_MASK))
                {
                    // Order matters: CheckTouchingElement sets _touchableElement, which
                    // CheckTouchingActor then casts, and an actor must also be Available.
                    if (CheckTouchingElement(touch.FingerId) && CheckTouchingActor(touch.FingerId))
                    {
                        _beginDraw = true;
                        if (_touchedActor.IsSelected)
                            _actorWasSelectedOnTouchBegin = true;
                        else
                            _actorWasSelectedOnTouchBegin = false;

                        _touchedActor.OnTouchBegin(touch);
                    }
                }
                else if (CheckTouchingNewGameObject(touch, TOUCH_ELEMENT_MASK))
                {
                    Debug.Log(touch.Position + " " + _previousGO.name);
                    if (CheckTouchingElement(touch.FingerId))
                    {
                        // For an element that is not an actor this cast gives null, so later moves
                        // pan the map instead of drawing.
                        _touchedActor = _touchableElement as ActorController;
                        _touchableElement.OnTouchBegin(touch);
                    }
                }
            }
        }

        /// <summary>
        /// Pinch zoom for exactly two touches. Example: a pinch starting 200 pixels apart and now
        /// 100 apart gives a scaler of 2, so Zoom becomes twice its start value; Zoom scales
        /// inversely with finger spread.
        /// </summary>
        public override void OnTouchUpdate(TouchTracker touch)
        {
            if (useNewPanPinch == false)
                return;

            if (Control.AliveTouchTrackerCount == 2)
            {

                //see if we are fan swiping
                List<TouchTracker> touches = GetAliveTouches();
                float deltaBetween = Vector3.Distance(touches[0].Position, touches[1].Position);

                // An upward two-finger swipe is left to OnSwipe, so no pinch baseline is taken.
                if (GetHaveTwoTouchesAndMaybeDoingSwipe() == true)
                    return;

                // Equal positions would divide by zero in the scaler below.
                if (deltaBetween == 0)
                {
                    return;
                }

                if (_isPinching == false)
                {
                    _pinchStartZoom = MapView.Zoom;
                    _pinchStartdeltaBetween = deltaBetween;
                    Debug.Log("START PINCH");
                    _isPinching = true;
                }
                float scaler = _pinchStartdeltaBetween / deltaBetween;
                MapView.Zoom = _pinchStartZoom * scaler;
                isPanningOrZoomingFlag = true;

            }
            else
            {
                // Any other touch count ends the pinch, so the next two-finger contact takes a new
                // baseline.
                _isPinching = false;
            }


        }

        /// <summary>
        /// Under the new scheme with no actor touched, one finger pans at its position, two fingers
        /// pan at their midpoint, and other counts do nothing; with an actor touched, control falls
        /// through to path drawing for finger 0.
        /// </summary>
        public override void OnTouchMoved(TouchTracker touch)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;

            // dont pan if touching on a TouchElement (and this quick for 1 finger)
            if (useNewPanPinch == true)
            {
                // if we are holding (touch element and can be significant) then dont pan
                if (_touchedActor == null)
                {
                    if (_touchableElement != null)
                    {  
                        if (touch.ValidTap == true)
                            return; // stop button stealing the move (pan)
                    }

                    if (Control.AliveTouchTrackerCount == 1)
                    {
                        OnPanning(touch.Position, 1);
                        return;
                    }

                    if (Control.AliveTouchTrackerCount == 2)
                    {
                        //see if we are fan swiping
                        if (GetHaveTwoTouchesAndMaybeDoingSwipe() == true)
                            return;

                        List<TouchTracker> touches = GetAliveTouches();

                        // Midpoint of the two touches, e.g. (100,200) and (300,400) give
                        // (200,300).
                        Vector2 pos = (touches[0].Position + touches[1].Position) * 0.5f;

                        OnPanning(pos, 2);
                        return;
                    }

                    return;
                }
            }


            if (touch.FingerId == 0)
            {


                SetTouchPosition(touch);
                
                // Player moving actor to.
                if (_touchedActor != null)
                {
                    // Actors that do not accept drawn instructions ignore the drag entirely.
                    if (_touchedActor.DrawInstructionsAvailable == false)
                        return;

                    if(_beginDraw)
                    {
                        _beginDraw = false;
                        _touchedActor.AIController.BeingInstructed = true;
                        _touchedActor.AIController.DrawnInstructions.Clear();
                    }
                    // Each move may extend or trim the path under the finger.
                    FindNearestNavigableArea(TouchPostion);
                }

                else if (useNewPanPinch == false)
                {
                    // Player is swiping around zoomed in, at the playing area.
                    if (MapView != null && MapView.FullyZoomedOut == false)
                    {
                        // Not pressed on Actor, if one finger is down move camera.
                        if (Control.AliveTouchTrackerCount == 1 && touch.TimeFromStart > 0.1f)
                        {
                            // Legacy drag: camera moves against the pixel delta scaled by frame
                            // time, after 0.1 seconds so short taps do not move it.
                            MapView.MoveCamera(-touch.PositionDelta * Time.deltaTime);
                        }
                    }
                }

            }


        }

        /// <summary>
        /// Under the new scheme only a mouse scroll counts as a pinch here, since touch pinches are
        /// handled in OnTouchUpdate. Zoom is applied only when no actor is held.
        /// </summary>
        public override void OnPinch(float pinchdelta)
        {
            if(useNewPanPinch == true)
            {
                if(Input.mouseScrollDelta.magnitude < 0.01f)
                {
                    return;//not an editor pinch
                }
            }



            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;

            if (_touchedActor == null )
            {
                if (MapView != null)
                {
                    MapView.ApplyZoom(pinchdelta * Time.deltaTime * 0.2f);
                }
			}
		}

		public override void OnSwipe(TouchTracker touch)
        {
            var twoTouchTracker = Control.AliveTouchTrackerCount == 2;

            if (twoTouchTracker)
            {
                // The delta from the touch start is passed through ScaleToScreen and multiplied by
                // 100; a vertical value above 20 switches view.
                if ((ScaleToScreen(touch.PositionDeltaFromStart) * 100).y > 20)
                {
                    MendelTools.GameViewController.FindAndSetAmandaView();
                    Debug.Log("swipe");
                }
            }
        }

        /// <summary>
        /// For finger 0, notifies the touched element and then either cancels the actor's orders
        /// after a tap on an already selected actor, or applies the drawn path when a node was
        /// reached. Touching nothing with a valid tap deselects the selected actor. For every
        /// finger, the next pan restarts its baseline.
        /// </summary>
        public override void OnTouchEnd(TouchTracker touch)
        {
            if (touch.FingerId == 0)
            {
                SetTouchPosition(touch);

                if (_touchableElement != null)
                {
                    Debug.Log("touched " + _touchableElement.name);
                    _touchableElement.OnTouchEnd(touch);

                    if (_touchedActor != null)
                    {
                        if (_actorWasSelectedOnTouchBegin && touch.ValidTap)
                        {
                            _touchedActor.AIController.BeingInstructed = false;
                            _touchedActor.AIController.Instructions.Clear();
                            _touchedActor.AIController.DrawnInstructions.Clear();
                        }
                        else if (_navigableNode != null)
                        {

                            _touchedActor.AIController.BeingInstructed = false;

                            _touchedActor.AIController.ApplyDrawnInstructions();
                            _touchedActor.EndDrawingPath();

                            // Compares against _previousGO, so releasing on the object the touch
                            // began on reports false; a hit also replaces _touchableElement before
                            // the type test.
                            if (CheckTouchingNewGameObject(touch, TOUCH_ELEMENT_MASK) && CheckTouchingElement(touch.FingerId) &&
                                _touchableElement.GetType() == typeof(LevelObjectiveMapElement))
                            {
                                _touchableElement.OnTapped(touch);
                            }
                        }
                    }
                }
                else
                {
                    Debug.Log("touched null");
                    // Deselect actor, if hitting a area where its possible to do so.

                    if (MendelTools.ActorTracker.SelectedActor != null && touch.ValidTap == true)
                    {
                        MendelTools.ActorTracker.DeselectActor();
                    }
                }

                CleanUpDataForTouch();
            }

            _ignorePrevPanPos = true;
            if (Control.AliveTouchTrackerCount == 0)
            {
                Debug.Log("last touch released");
                // Cleared only here, once no touches are alive.
                isPanningOrZoomingFlag = false;
            }

        }

        /// <summary>
        /// Screen position is scaled by the render-texture factor before casting up to 1000 units.
        /// Returns true only when the hit object differs from _previousGO, which it then updates.
        /// </summary>
        bool CheckTouchingNewGameObject(TouchTracker touch, LayerMask targetMask)
        {
            Ray ray = MapCamera.ScreenPointToRay((touch.Position * DirectRenderCameraToRenderTexConvertor.CurrentScaleInUseForMapView));
            RaycastHit hitInfo = new RaycastHit();

            if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, 1000, targetMask))
            {
                if (_previousGO == null || _previousGO != hitInfo.collider.gameObject)
                {
                    _previousGO = hitInfo.collider.gameObject;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches the hit object and its parents; the exact type LockdownMachine is rejected,
        /// while its subclasses would pass the type comparison.
        /// </summary>
        bool CheckTouchingElement(int fingerID)
        {
            TouchableElement element = _previousGO.GetComponentInParent<TouchableElement>();

            if (element != null && element.GetType() != typeof(LockdownMachine))
            {
                _touchableElement = element;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds a NavigableNode on the hit object or its parents and stores it as the current
        /// node.
        /// </summary>
        bool CheckTouchingNavigableZone(int fingerID)
        {
            NavigableNode navigableNode = _previousGO.GetComponentInParent<NavigableNode>();

            if (navigableNode != null)
            {
                _navigableNode = navigableNode;
                return true;
            }

            return false;
        }

        bool CheckTouchingActor(int fingerID)
        {
            ActorController actorController = _touchableElement as ActorController;

            if (actorController != null && actorController.Available == true)
            {
                _touchedActor = actorController;
                return true;
            }

            return false;
        }

        /// <summary>
        /// First call: picks the area with the nearest centre among all root areas and starts path
        /// drawing, without adding it to DrawnInstructions. Later calls: candidates are the
        /// neighbours of the last accepted node plus already drawn nodes, and a candidate is
        /// accepted only if it lies closer to the finger than the last node's centre.
        /// </summary>
        private void FindNearestNavigableArea(Vector3 touchPosition)
        {
            AIController ai = _touchedActor.AIController;

            if (_previousNavigableArea == null)
            {
                // First point.
                float closestPoint = Mathf.Infinity;
                for (int i = 0; i < RootNavigableArea.Areas.Length; i++)
                {
                    NavigableNode point = RootNavigableArea.Areas[i];
                    float distance = Vector3.Distance(point.CentralPosition, touchPosition);

                    if (closestPoint > distance)
                    {
                        closestPoint = distance;
                        _navigableNode = point;
                    }
                }

                _previousNavigableArea = _navigableNode;

                if (_previousNavigableArea != null)
                {
                    _touchedActor.StartDrawingPath();
                }
            }
            else
            {
                float closestPointWhatever = Mathf.Infinity;
                NavigableNode previousNavigableArea = _previousNavigableArea;
                for (int i = 0; i < previousNavigableArea.Neighbors.Count; i++)
                {


                    // A null neighbour is logged and skipped, so one bad entry does not stop the
                    // search.
                    if (previousNavigableArea.Neighbors[i] == null)
                    {
                        Debug.LogError(LogText.System("Found null-entry in neighbors list, updating the neighbour data from NavigableNodeRoot might fix this."));
                        continue;
                    }

                    NavigableNode point = previousNavigableArea.Neighbors[i];
                    float distance = Vector3.Distance(point.CentralPosition, touchPosition);


                    if (closestPointWhatever > distance)
                    {

                        closestPointWhatever = distance;
                        _navigableNode = point;
                    }
                }

                //sanity check if out path isnt too far of central pos of previous navPoint compared to what we find now the closest

                //if Drawn insturctions whats closest there overrides previous navigble area

                for (int i = 0; i < ai.DrawnInstructions.Count; i++)
                {
                    NavigableNode point = ai.DrawnInstructions[i];

                    // Weights the newest drawn nodes up. With five drawn nodes, index 4 gets
                    // weight 3, index 3 weight 2, and indices 0 to 2 weight 1, so going back onto
                    // just-drawn points needs the finger to be much closer.
                    float inverseIndexImportance = 3 - (ai.DrawnInstructions.Count - i);
                    if (inverseIndexImportance < 0)
                        inverseIndexImportance = 0;

                    inverseIndexImportance += 1;

                    float distance = Vector3.Distance(point.CentralPosition, touchPosition);

                    distance *= inverseIndexImportance;

                    if (closestPointWhatever > distance)
                    {
                        closestPointWhatever = distance;
                        _navigableNode = point;
                    }
                }




                float distanceTest = Vector3.Distance(previousNavigableArea.CentralPosition, touchPosition);

                // If no candidate beats the distance to the last node's centre, nothing changes
                // and the finger must move further.
                if (_navigableNode != null && closestPointWhatever < distanceTest)
                {
                    if (ai.DrawnInstructions.Contains(_navigableNode))
                    {
                        //must of just rubbed out the point -
                        //clear everything from that point on and reset previous navigable point

                        int idx = ai.DrawnInstructions.IndexOf(_navigableNode) + 1; //add 1 because we want to get rid of above points

                        int count = ai.DrawnInstructions.Count - idx;

                        ai.DrawnInstructions.RemoveRange(idx, count);
                    }
                    else
                    {
                        ai.DrawnInstructions.Add(_navigableNode);
                    }

                    _previousNavigableArea = _navigableNode;
                }
            }
        }



        NavigableNodeRoot _navigableAreaRoot;
		/// <summary>
		/// Found lazily with FindObjectOfType and cached; it stays null if no root exists, and a
		/// destroyed root is looked up again.
		/// </summary>
		public NavigableNodeRoot RootNavigableArea
		{
			get
			{
				if(_navigableAreaRoot == null)
				{
					_navigableAreaRoot = UnityEngine.Object.FindObjectOfType<NavigableNodeRoot>();
				}
				
				return _navigableAreaRoot;
			}
		}
		


		/// <summary>
		/// Filters Control.Trackers by Alive on every call and refills the shared cached list.
		/// </summary>
		public List<TouchTracker> GetAliveTouches()
		{
			var h = Control.Trackers.Where(x => x.Alive);

            _aliveTouchesCached.Clear();
            foreach (var t in h) {
                _aliveTouchesCached.Add(t);
            }
            return _aliveTouchesCached;
		}
		GameObject _debugDrawingSphere;
		/// <summary>
		/// Created on first use with its collider disabled, so the all-layer raycast in
		/// SetTouchPosition cannot hit it.
		/// </summary>
		public GameObject DebugSphere
		{
			get
			{
				if(_debugDrawingSphere == null)
				{
					_debugDrawingSphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
					Collider debugCollider = _debugDrawingSphere.GetComponent<Collider>();
					debugCollider.enabled = false;
				}

				return _debugDrawingSphere;
			}
		}

        /// <summary>
        /// Mask -1 hits every layer; only finger 0 updates TouchPostion, and a miss keeps the
        /// previous value.
        /// </summary>
        void SetTouchPosition(TouchTracker touch)
		{
            Ray ray = MapCamera.ScreenPointToRay(touch.Position * DirectRenderCameraToRenderTexConvertor.CurrentScaleInUseForMapView);
            RaycastHit hitInfo = new RaycastHit();
            
            if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, 1000, -1 ))
            {
                if(touch.FingerId == 0)
				{
					TouchPostion = hitInfo.point;
				}
            }
        }
        
		void DrawDebugSphere(TouchTracker touch)
		{
            if (DebugSphere.activeInHierarchy == false)
			{
				DebugSphere.gameObject.SetActive(true);
			}
			DebugSphere.transform.position = TouchPostion;
		}
		

		
		

		/// <summary>
		/// Drops every per-gesture reference so the next OnTouchBegin detects objects afresh, and
		/// hides the debug sphere.
		/// </summary>
		public void CleanUpDataForTouch()
		{
			if (DebugSphere.activeInHierarchy == true)
			{
				DebugSphere.gameObject.SetActive(false);
			}

			_touchableElement = null;
			_touchedActor = null;
			_previousGO = null;
			
			_previousNavigableArea = null;
			_navigableNode = null;
		}

		/// <summary>
		/// Intersects the touch ray with the ground plane y = 0. Plane.Raycast fails for rays
		/// parallel to or pointing away from the plane, and then the world origin is returned.
		/// </summary>
		private Vector3 RaycastToMapPlane(Vector2 screenPos)
		{
			Ray ray = MapView.GameViewCamera.ScreenPointToRay(screenPos * DirectRenderCameraToRenderTexConvertor.CurrentScaleInUseForMapView);
			Plane planeUp = new Plane(Vector3.up, Vector3.zero);
			Debug.DrawRay(ray.origin, ray.direction * 1000.0f);


			
			float flDist;

			if( planeUp.Raycast(ray, out flDist) )
			{

				//we have a raycast result
				Vector3 hitPt = ray.origin + (ray.direction * flDist);

				return hitPt;
			}
			Debug.Log("RaycastToMapPlane fail (only downwards is supported");
			return Vector3.zero;
		}


		/// <summary>
		/// Creates a named cube whose collider is destroyed, so it never takes part in raycasts.
		/// </summary>
		GameObject DebugMakeGO(Vector3 pos, string goname = "")
		{
			
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);

			GameObject.Destroy(go.GetComponent<Collider>());
			go.name = goname;
			return go;


		}

		/// <summary>
		/// True when exactly two touches are alive, both began less than a second ago, and each has
		/// moved from its start within about 41 degrees of straight up, since the dot product must
		/// exceed 0.75.
		/// </summary>
		public bool GetHaveTwoTouchesAndMaybeDoingSwipe()
		{

			if(Control.AliveTouchTrackerCount != 2)
				return false;

			List<TouchTracker> touches = GetAliveTouches();

			bool needIgnore = touches.All(x => x.TimeFromStart < 1f && Vector3.Dot(x.PositionDeltaFromStart.normalized,Vector3.up) > 0.75f );
			if(needIgnore)
			{
				Debug.Log("BOTH TRACKERS GOING UP - IGNORE PANPINCH");
				return true;
			}
			return false;
		}

		/// <summary>
		/// Static, so the choice applies to every instance; false selects the legacy drag and
		/// scroll-wheel paths.
		/// </summary>
		public static bool useNewPanPinch = true;

		public bool isPanningOrZoomingFlag;
		/// <summary>
		/// Converts the current and previous screen positions to ground-plane points and moves the
		/// camera by their difference, so the map follows the finger in world units at any zoom.
		/// </summary>
		private void OnPanning(Vector2 inPos , int touchCount)
		{

			if(touchCount != _lastTouchCount)
			{
				// Going from one finger to a two-finger midpoint would otherwise jump the camera
				// by the distance between those positions.
				_ignorePrevPanPos = true;//touch count has changed so ignore delta
			}




            isPanningOrZoomingFlag = true;//hack for taps at start of new-input config use

			if(MapView.FullyZoomedOut)
				return;

            
			Vector2 pos = inPos;

			if(_ignorePrevPanPos)
			{
				_prevPanPos = pos;
				_ignorePrevPanPos = false;
			}

			Vector3 hitPos1 = RaycastToMapPlane(pos);
			Vector3 hitPos2 = RaycastToMapPlane(_prevPanPos);
			
			Vector3 dd = hitPos1 - hitPos2;


			// A view yaw of 179 degrees or less negates the delta. Example: at yaw 0, a ground
			// shift of +2 in x moves the camera by -2; at yaw 180 it moves by +2.
			bool invertControls = MapView.transform.eulerAngles.y > 179 ? false : true;
			
			if(invertControls == true)
			{
				dd = -dd;
			}
			
			Vector2 movementDelta = new Vector2(dd.x, dd.z);

			MapView.MoveCamera(movementDelta);
			_prevPanPos = pos;

			_lastTouchCount = touchCount;
		}

	}
}
