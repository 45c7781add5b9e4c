/*
 * Touch camera control. The camera eases toward a hidden target transform, and gestures move that
 * target. One pointer orbits it around the point where the screen centre meets the y=0 plane. Two
 * pointers pan so the ground under their midpoint follows the fingers, and pinching moves the
 * target along its forward axis. A third pointer's vertical motion changes the field of view. On
 * desktop, the left mouse button is one pointer, and holding the right button as well adds a
 * second pointer offset horizontally, whose spacing the scroll wheel changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaTix;
using UnityEngine;

public class TouchCameraTraversor : MonoBehaviour {
	Plane gridPlane;
	Vector3 hitPoint;
	Vector3 oldHitPoint;

	float touchesDiff;
	float oldTouchesDiff;
	
	Vector3 focusPos;
	Transform targetTransform;
	Vector3 smoothTraversal = Vector3.zero;

	List<Vector2> prevPointPoitns = new List<Vector2>();
	List<Vector2> deltas = new List<Vector2>();

    public static TouchCameraTraversor instance;
    float fakeMultiTouchCurr;

	void Start () {
        instance = this;
        gridPlane = new Plane(Vector3.up, Vector3.zero);

		targetTransform = new GameObject("CameraTraversorTarget").transform;
		targetTransform.position = transform.position;
		targetTransform.rotation = transform.rotation;
	}
	void OnDrawGizmos() {
		Gizmos.DrawWireCube(focusPos, Vector3.one * 0.1f);
		Gizmos.DrawWireSphere(targetTransform.position, 0.2f);
	}
	void Update () {
		Ray screenCenterRay = GetComponent<Camera>().ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height*0.5f, 0));
		float focusDist;
		bool pointingAtPlane = false;
		gridPlane.Raycast(screenCenterRay, out focusDist);
		if(focusDist < 0.1f) {
			pointingAtPlane = true;
		}
		
		// This is the orbit pivot used by the single-pointer rotation below.
		focusPos = screenCenterRay.GetPoint(focusDist);

		List<Vector2> currPointPoints = new List<Vector2>();

		if(Application.isMobilePlatform) {
			currPointPoints.AddRange(Input.touches.Select(x => x.position));
		} else {
			if(Input.GetMouseButton(0)) {
				currPointPoints.Add(Input.mousePosition);
				// fake multitouch
				if(Input.GetMouseButtonDown(1)) {
					// The fake second pointer starts 20 px to the right (2 × 10), and each scroll
					// step moves it 10 px, which drives the pinch zoom.
					fakeMultiTouchCurr = 2;
				}
				if(Input.GetMouseButton(1)) {
					fakeMultiTouchCurr += Input.mouseScrollDelta.y;
					Vector2 fakePos = (Vector2)Input.mousePosition + new Vector2(fakeMultiTouchCurr * 10, 0);
					currPointPoints.Add(fakePos);
				}
			}
		}

		deltas.Clear();
		for(int i = 0; i < currPointPoints.Count; i++) {
			// Deltas pair pointers by list index with the previous frame, and a newly added
			// pointer gets a zero delta, so it causes no jump.
			if(i < prevPointPoitns.Count) {
				deltas.Add(currPointPoints[i] - prevPointPoitns[i]);
			} else {
				deltas.Add(Vector2.zero);
			}
		}

		if(currPointPoints.Count == 1) {
			// Screen.width / 200 is integer division: at 1080 px wide it gives 5, so a 10 px drag
			// turns the target by 2 degrees.
			Vector3 traversion = new Vector3(deltas[0].x, deltas[0].y) / (Screen.width / 200);
			targetTransform.RotateAround(focusPos, Vector3.up, traversion.x);
			targetTransform.RotateAround(focusPos, -targetTransform.right, traversion.y);
		}

		if(currPointPoints.Count > 1) {
			bool comingFromSingleTouch = false;
			if(currPointPoints.Count > prevPointPoitns.Count) comingFromSingleTouch = true;
			Vector2 midPoint = currPointPoints[0] + (currPointPoints[1] - currPointPoints[0]) * 0.5f;
			Ray ray = Camera.main.ScreenPointToRay(midPoint);
			oldHitPoint = hitPoint;
			float rayDist;
			if(gridPlane.Raycast(ray, out rayDist)) {
				hitPoint = ray.GetPoint(rayDist);
				// When the second pointer has just appeared, the old hit point is reset to the new
				// one, so panning starts from zero instead of leaping.
				if(comingFromSingleTouch) oldHitPoint = hitPoint;
				Vector3 pointMoveDelta = hitPoint - oldHitPoint;
				targetTransform.Translate(-pointMoveDelta, Space.World);
			} else {
				oldHitPoint = Vector3.zero;
			}


            oldTouchesDiff = touchesDiff;
			touchesDiff = Vector2.Distance(currPointPoints[0], currPointPoints[1]);
			float change = (touchesDiff - oldTouchesDiff);
			if(comingFromSingleTouch) change = 0; // patch pinch zoom lagging hwne first finger isnt stable
			var sign = Mathf.Sign(change);
			
			// At 1080 px wide the divisor is 10, so fingers spreading 50 px further apart move the
			// target 5 units forward.
			float moveForward = change / (Screen.width / 100);
			if(sign > 0 && moveForward < 0) moveForward = -moveForward;
			targetTransform.Translate(0, 0, moveForward, Space.Self);
		}
		// fov change
		
		if(currPointPoints.Count > 2) {
			GetComponent<Camera>().fieldOfView += deltas[2].y;
		}
        
        // The camera covers a fixed share of the remaining gap each frame (about a third at 60
        // fps), which smooths the gesture motion.
        transform.position = Vector3.Lerp(transform.position, targetTransform.position, Time.deltaTime*20);
        transform.rotation = Quaternion.Lerp(transform.rotation, targetTransform.rotation, Time.deltaTime*20);

        prevPointPoitns = currPointPoints;
	}
	
}
