/*
 * Drives first-person looking and object interaction, with separate paths for desktop mouse input
 * and touch input chosen by the global mobile-controls setting. On desktop, each control update
 * turns mouse axis deltas into camera rotation and turns the Fire1 button into a synthetic touch
 * fixed at screen centre, tracked with Began, Moved and Ended phases. On mobile, the base state's
 * touch callbacks rotate the camera and start interactions. Both paths raycast from the camera for
 * a newly hit object on the TOUCH_ELEMENT layer and pass begin and end events to a
 * TouchableElement found on it or its parents. The hit object and element are shared fields that
 * are cleared when the touch ends.
 */
using PMobile.MultiTouch;
using UnityEngine;

namespace TalvaTix.Mobile
{
    public class DefaultControlState : TouchControlState
    {

        /// <summary>
        /// Single-bit mask for the named layer, so the interaction raycasts only hit colliders on
        /// that layer.
        /// </summary>
        LayerMask TOUCH_ELEMENT_MASK = ( 1 << LayerMask.NameToLayer("TOUCH_ELEMENT"));



        //ACTOR	
        TouchableElement _touchableElement;
        /// <summary>
        /// Last GameObject hit by the raycast: it decides whether a hit counts as new, and it is
        /// where the element lookup starts.
        /// </summary>
        GameObject _previousGO;
        // CAMERA
        FirstPersonCamera _firstPersonCamera;
        /// <summary>
        /// Created on first use in ApplyCenterScreenTouch, which runs before HandleMouseInterract
        /// reads its Position.
        /// </summary>
        TouchTracker mouseTouchTracker;
        /// <summary>
        /// True from Fire1 down until Fire1 up, and it picks which phase the synthetic touch gets.
        /// </summary>
        bool mouseDown;



		public DefaultControlState(MendelControls controls)
		{

		}


        public override void OnControlUpdate()
        {
            if(MendelTools.GlobalGameSettings.MobileControls == false)
            {
                // Mouse input is handled only while no real touches exist, and any real touch
                // drops the mouse press so it does not stay held.
                if(Input.touches.Length == 0)
                {
                    HandleMouseRotationInput();
                    HandleMouseInterract();
                }
                else
                {
                    mouseDown = false;
                }
            }
        }


        public override void Enter(TouchControls ctrl)
        {
            base.Enter(ctrl);
            if (MendelTools.GlobalGameSettings.MobileControls == false)
            {
                // Locking the cursor makes the mouse axes act as look deltas, and turning off
                // touch emulation stops the mouse from also being reported as a touch; Exit undoes
                // both.
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;

                Control.EmulateTouches = false;
                Control.ClearTouches();
            }


        }

        public override void Exit()
        {
            base.Exit();
            if (MendelTools.GlobalGameSettings.MobileControls == false)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;

                Control.EmulateTouches = true;
                Control.ClearTouches();
            }
        }


        public void HandleMouseRotationInput()
        {
            Vector2 mouseInput = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            // Dividing by the screen size and then multiplying by 1000 gives the same feel at any
            // resolution: a Mouse X of 2 on a 1920-wide screen gives 2/1920*1000, about 1.04.
            mouseInput.x = mouseInput.x / Screen.width;
            mouseInput.y = mouseInput.y / Screen.height;
            mouseInput *= 1000;

            this.FirstPersonCamera.RotInput = mouseInput;
        }

        public void HandleMouseInterract()
        {
            if (mouseDown == false && Input.GetButtonDown("Fire1") == true)
            {
                Debug.Log("Mouse down!");
                mouseDown = true;

                // The reset starts the tracker fresh with a Began touch at the crosshair, so the
                // raycast below goes through screen centre.
                this.ApplyCenterScreenTouch(TouchPhase.Began ,reset: true);

                // The element is notified only if the ray hits an object other than the one
                // already stored.
                if (CheckTouchingNewGameObject(mouseTouchTracker.Position, TOUCH_ELEMENT_MASK) == true)
                {
                    if (CheckTouchingElement() == true)
                    {
                        if(_touchableElement != null)
                        {
                            _touchableElement.OnTouchBegin(mouseTouchTracker);
                        }
                      
                    }
                }


            }
            else if (mouseDown == true && Input.GetButtonUp("Fire1") == true)
            {
                Debug.Log("Mouse up!");
                mouseDown = false;
                this.ApplyCenterScreenTouch(TouchPhase.Ended ,reset:false);
             
                if (CheckTouchingElement() == true)
                {
                    if (_touchableElement != null)
                    {
                        _touchableElement.OnTouchEnd(mouseTouchTracker);
                    }
                }
                // Clearing these lets the next press on the same object count as new again.
                _touchableElement = null;
                _previousGO = null;
                return;


            }
            else
                if (mouseDown == true)
            {
                // While the button is held, a Moved phase is fed each frame at the same centre
                // point.
                this.ApplyCenterScreenTouch(TouchPhase.Moved ,reset:false);

                return;
            }

        }





        private void ApplyCenterScreenTouch(TouchPhase touchPhase, bool reset)
        {


            if (mouseTouchTracker == null)
            {
                mouseTouchTracker = new TouchTracker();
               
            }

            TouchInput newInput = Control.CreateMouseTouch(fingerId: 0, phase: touchPhase);
            // Integer division, so an odd width such as 1921 gives 960.
            newInput.Position = new Vector2(Screen.width / 2, Screen.height / 2);
            if(reset == true)
            {
                // SetTouch starts the tracker over, while Update adds a later phase to the touch
                // already tracked.
                mouseTouchTracker.SetTouch(newInput);

            }
            else
            {
                mouseTouchTracker.Update(newInput);

            }
        }


        public override void OnTouchBegin(TouchTracker touch)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;

            // Only the first finger, with exactly one live tracker, can start an interaction, so
            // multi-finger gestures do not trigger objects.
            if (touch.FingerId == 0 &&
                Control.AliveTouchTrackerCount == 1 &&
                CheckTouchingNewGameObject(touch, TOUCH_ELEMENT_MASK))
            {
                Debug.Log(LogText.Gameplay("PLAYER TOUCHED: " + _previousGO.name + " at " + touch.Position));

                if (CheckTouchingElement())
                {
                    _touchableElement.OnTouchBegin(touch);
                }
            }
        }


       


        public override void OnTouchMoved(TouchTracker touch)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;


            if (this.FirstPersonCamera != null)
            {
                // The scaled finger delta times 100 becomes the rotation for this frame.
                this.FirstPersonCamera.RotInput = (touch.ScaledPositionDelta * 100);

            }
        }

        public override void OnTouchStationary(TouchTracker touch)
        {
            if (this.FirstPersonCamera != null)
            {
                // A finger held still zeroes rotation so the camera stops turning.
                this.FirstPersonCamera.RotInput = Vector2.zero;
            }
        }

        public override void OnTouchEnd(TouchTracker touch)
        {
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;

            if (_touchableElement != null)
            {
                _touchableElement.OnTouchEnd(touch);
            }
            if (this.FirstPersonCamera != null)
            {
                this.FirstPersonCamera.RotInput = Vector2.zero;
            }


            // Ends the touch by clearing the stored object and element, so the next touch starts
            // from nothing.
            this.CleanUpDataForTouch();
        }



        private bool CheckTouchingElement()
        {

            if (_previousGO == null)
            {
                return false;
            }

            // GetComponentInParent also checks the ancestors, so a collider on a child part
            // counts; on a miss, _touchableElement keeps its earlier value.
            TouchableElement element = _previousGO.GetComponentInParent<TouchableElement>();

            if (element != null)
            {
                _touchableElement = element;
                return true;
            }

            return false;
        }



        public void CleanUpDataForTouch()
        {
     
            _touchableElement = null;
            _previousGO = null;
            return;
        }

        bool CheckTouchingNewGameObject(Vector2 touchpos, LayerMask targetMask)
        {
            if(this.FirstPersonCamera.AttachedCamera != null)
            {

                // The touch position is multiplied by the render scale in use to map it into the
                // camera's screen space.
                Vector2 tochedPositionScaledToView = (touchpos * DirectRenderCameraToRenderTexConvertor.CurrentScaleInUse);

                Ray ray = this.FirstPersonCamera.AttachedCamera.ScreenPointToRay(tochedPositionScaledToView);
                Debug.DrawRay(ray.origin, ray.direction * 3, UnityEngine.Color.green, 100);
                RaycastHit hitInfo = new RaycastHit();
                // Hits count only within 3 units and only on the given mask.
                if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, 3, targetMask))
                {
                    // Returns true only when the hit object differs from the stored one, and then
                    // stores it; hitting the same object again returns false.
                    if (_previousGO == null || _previousGO != hitInfo.collider.gameObject)
                    {
                        _previousGO = hitInfo.collider.gameObject;
                        return true;
                    }
                }
                return false;
            }
          
            return false;
        }

        bool CheckTouchingNewGameObject(TouchTracker touch, LayerMask targetMask)
        {
            return this.CheckTouchingNewGameObject(touch.Position, targetMask);
        }

        public FirstPersonCamera FirstPersonCamera
        {
            get
            {
                // The camera is looked up from the game view and cached, and the lookup is tried
                // again on each access until that view exists.
                if (_firstPersonCamera == null && MendelTools.GameViewController.AmandaGameView != null)

                {
		                    _firstPersonCamera = MendelTools.GameViewController.AmandaGameView.GetComponent<FirstPersonCamera>();

                }

                return _firstPersonCamera;
            }
        }



    }
}
