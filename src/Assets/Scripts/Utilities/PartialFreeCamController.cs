/*
 * Free camera with touch joysticks: a touch on the left half of the screen pans and one on the
 * right half turns, each by its distance from where it first landed. A side's origin is cleared on
 * any frame without a touch there, so the next touch sets a new origin. Off mobile, mouse X turns
 * and the vertical axis moves along the flattened forward.
 */
using UnityEngine;
using TalvaTix;
using TalvaTix.Utilities;

public class PartialFreeCamController : MonoBehaviour {
	bool haveLeft = false;
	bool haveRight = false;
	Vector2 leftOriginPos;
	Transform fakeParent;
	Vector2 rightOriginPos;
		
	void Update () {
		bool didRegisterLeft = false;
		bool didRegisterRight = false;
		foreach (Touch touch in Input.touches) {
			if(touch.position.x < Screen.width / 2) {
				TouchOnLeft(touch);
				didRegisterLeft = true;
			} else {
				TouchOnRight(touch);
				didRegisterRight = true;
			}
		}
		// Resetting the flag makes the next touch on that side set a new origin instead of reusing
		// the old one.
		if(!didRegisterLeft) {
			haveLeft = false;
		}
		if(!didRegisterRight) {
			haveRight = false;
		}
		if(Input.touchCount == 0) {
			haveLeft = false;
			haveRight = false;
		}

		if(!Application.isMobilePlatform) {
			RunBadWASDCheck();
		}
	}

	void RunBadWASDCheck() {
		transform.Rotate(0, Input.GetAxis("Mouse X") * 10, 0, Space.World);
		float axisY = Input.GetAxis("Vertical");
		Vector3 vec = transform.forward;
		vec.y = 0;
		vec.Normalize();
		transform.Translate(axisY * vec * Time.deltaTime * 5, Space.World);
	}
	void TouchOnLeft(Touch inTouch) {
		if(!haveLeft) {
			leftOriginPos = inTouch.position;
			haveLeft = true;
		}
		Vector2 sumTotalDisplacementFromOrigin = inTouch.position - leftOriginPos;

		if(MendelDebug.DoHeavyLogging) Debug.Log("left:"+sumTotalDisplacementFromOrigin);
		
		// Speed grows with distance from the origin: holding a touch 100 px to the right pans 0.5
		// units per second sideways.
		Vector2 moveVec = sumTotalDisplacementFromOrigin / 200 * Time.unscaledDeltaTime;
		// The helper has only the camera's yaw, so movement stays horizontal relative to the
		// facing direction whatever the camera's pitch.
		if(fakeParent == null) fakeParent = new GameObject("parenthish").transform;
		fakeParent.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		transform.Translate(moveVec.x, 0, moveVec.y, fakeParent);
    }
	void TouchOnRight(Touch inTouch) {
		if(!haveRight) {
			rightOriginPos = inTouch.position;
			haveRight = true;
		}
		Vector2 sumTotalDisplacementFromOrigin = inTouch.position - rightOriginPos;

    	if(MendelDebug.DoHeavyLogging) Debug.Log("right:"+sumTotalDisplacementFromOrigin);
		// Turn speed is distance over 5 in degrees per second, so 100 px from the origin turns 20
		// degrees per second.
		Vector2 moveVec = sumTotalDisplacementFromOrigin / 5 * Time.unscaledDeltaTime;
		transform.Rotate(0, moveVec.x, 0, Space.World);
	}
}
