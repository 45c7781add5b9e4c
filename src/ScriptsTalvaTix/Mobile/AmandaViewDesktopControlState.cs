using UnityEngine;
using PMobile.MultiTouch;
using static MendelTools;


#if UNITY_EDITOR
using UnityEditor;
#endif

namespace TalvaTix.Mobile
{
    public class AmandaViewDesktopControlState : TouchControlState
    {

        private TouchableElement _touchableElement;

        LayerMask TOUCH_ELEMENT_MASK = 1 << LayerMask.NameToLayer("TOUCH_ELEMENT");
        private GameObject _previousGO;


        TouchTracker touchTracker;

        bool mouseDown = false;

        private FirstPersonCamera _firstPersonCamera;


        public override void OnControlUpdate()
        {
            HandleRotationInput();
            HandleMouseInterract();
        }

        public void HandleRotationInput()
        {
            if (Control.AliveTouchTrackerCount == 0)
            {
                Vector2 rotInput = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                rotInput.x = rotInput.x / Screen.width;
                rotInput.y = rotInput.y / Screen.height;
                rotInput *= 1000f;

                FirstPersonCamera.RotInput = rotInput;
            }

        }

        public void HandleMouseInterract()
        {
            if (mouseDown == false && Input.GetButtonDown("Fire1"))
            {
                Debug.Log("Mouse down!");
                mouseDown = true;
                ApplyCenterScreenTouch(TouchPhase.Began, true);



                //Check for object:
                if (CheckTouchingNewGameObject(touchTracker.Position, TOUCH_ELEMENT_MASK))
                {
                    if (CheckTouchingElement() && _touchableElement != null)
                    {
                        _touchableElement.OnTouchBegin(touchTracker);
                    }
                }

            }
            else if (mouseDown == true && Input.GetButtonUp("Fire1"))
            {
                Debug.Log("Mouse up!");
                mouseDown = false;
                ApplyCenterScreenTouch(TouchPhase.Ended, false);

                if (CheckTouchingElement() && _touchableElement != null)
                {
                    _touchableElement.OnTouchEnd(touchTracker);
                }
                _touchableElement = null;
                _previousGO = null;

            }
            else if (mouseDown)
            {
                ApplyCenterScreenTouch(TouchPhase.Stationary, false);
            }
        }

        private void ApplyCenterScreenTouch(TouchPhase touchPhase, bool reset)
        {
            if (touchTracker == null)
            {
                touchTracker = new TouchTracker();
            }

            TouchInput input = Control.CreateMouseTouch(0, touchPhase);

            input.Position = new Vector2(Screen.width/2, Screen.height/2);

            if (reset)
            {
                touchTracker.SetTouch(input);
            }
            else
            {
                touchTracker.Update(input);
            }

        }

        private bool CheckTouchingElement()
        {
            if (_previousGO == null)
            {
                return false;
            }

            TouchableElement touchableElement = _previousGO.GetComponentInParent<TouchableElement>();

            if (touchableElement != null)
            {
                _touchableElement = touchableElement;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Raycast from touch position to see if anything is near that still needs to be notified.
        /// </summary>
        /// <param name="touchpos">Position of touch in screen space (can also be mouse Input.mousePosition)</param>
        /// <returns>Ayny new GameObject is touching, yet not touched.</returns>
        ///
        private bool CheckTouchingNewGameObject(Vector2 touchpos, LayerMask targetMask)
        {
            if (FirstPersonCamera.AttachedCamera == null) { return false; }

            Vector2 pos = touchpos * DirectRenderCameraToRenderTexConvertor.CurrentScaleInUse;

            Ray ray = FirstPersonCamera.AttachedCamera.ScreenPointToRay(pos);
            Debug.DrawRay(ray.origin, ray.direction * 3f, Color.green, 100f);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray.origin, ray.direction, out hit, 3f, targetMask))
            {
                if (_previousGO == null || _previousGO != hit.collider.gameObject)
                {
                    _previousGO = hit.collider.gameObject;

                    return true;
                }
            }

            return false;
        }

   
        public FirstPersonCamera FirstPersonCamera
        {
            get
            {
                if(_firstPersonCamera == null)
                {
                    if (MendelTools.GameViewController.AmandaGameView != null)
                        _firstPersonCamera = MendelTools.GameViewController.AmandaGameView.GetComponent<FirstPersonCamera>();
                }
                return _firstPersonCamera;
            }
        }
    }
}
