/*
 * Turns a two-part rig from the RotInput vector: a body transform handles yaw and a head transform
 * handles pitch. It can instead glide the root toward MoveTarget or turn body and head toward
 * LookTarget. Start caches the initial root, body, head and camera poses, which LateUpdate,
 * TurnByInput and OnReset reuse, so Start has to run before them. Each LateUpdate runs the target
 * branch first, then calls TurnByInput only when no target is set or one scripted look case holds.
 * TurnByInput eases the root back to its cached pose before input may rotate anything, and it
 * clamps body and head angles to limits chosen by platform.
 */
using System;
using UnityEngine;

namespace TalvaTix
{
    public class FirstPersonCamera : MonoBehaviour, IValidatable
    {
        [HelpBox("Move and rotate this instead of Head or Body transform, some x-rotation on head-transform is allowed", HelpBoxMessageType.Info)]
        public float TurningSpeed = 5.0f;
        /// <summary>
        /// Symmetric degree limits used on mobile or when RotationLimitsPC is null; Max_Y_Rot
        /// bounds head pitch and Max_X_Rot bounds body yaw.
        /// </summary>
        public float Max_Y_Rot = 20.0f;
        public float Max_X_Rot = 100.0f;

        [Serializable]
        public class RotationLimits
        {
            /// <summary>
            /// Degree bounds used otherwise; Y bounds head pitch, X bounds body yaw, and min and
            /// max need not be symmetric.
            /// </summary>
            public float Max_Y_Axis = 45.0f;
            public float Min_Y_Axis  = -45.0f;
            public float Max_X_Axis = 45.0f;
            public float Min_X_Axis = -45.0f;
        }

        public RotationLimits RotationLimitsPC;

        [Header("Handles horizontal rotation, should be parent of Head transform")]
        public Transform BodyTransfrom;
        [Header("Handles vertical rotation")]
        public Transform HeadTransform;

        [Header("Interraction")]
        public Transform MoveTarget;
        public Transform LookTarget;
        /// <summary>
        /// Slerp step factor: each frame covers deltaTime * lookAtSpeed of the remaining gap, about
        /// 0.17 at 60 fps with the default 10.
        /// </summary>
        public float lookAtSpeed = 10f;

        /// <summary>
        /// Captured in Start; OnReset restores them, and the root pair is the rest pose TurnByInput
        /// and the MoveTarget check compare against.
        /// </summary>
        private Quaternion _startRotBody;
        private Quaternion _startRotHead;
        private Quaternion _startRotRoot;

        private Vector3 _startPosRoot;
        private Vector3 _startPosCamera;
        private Quaternion _startRotCamera;

        private Camera _attachedCamera;
        /// <summary>
        /// Lazily finds the first Camera among children, inactive ones included, and caches it;
        /// Start, OnReset and the validator read its transform, so a child Camera must exist.
        /// </summary>
        public Camera AttachedCamera
        {
            get
            {
                if (_attachedCamera == null)
                {
                    _attachedCamera = GetComponentInChildren<Camera>(true);
                }
                return _attachedCamera;
            }
        }

        private Camera cam;

        /// <summary>
        /// Fills cam on first read and returns 1 when no child camera exists; TurnByInput depends
        /// on this getter having filled cam.
        /// </summary>
        public float Aspect
        {
            get
            {
                if (cam == null) { cam = GetComponentInChildren<Camera>(true); }
                if (cam == null) { return 1.0f; }
                return cam.aspect;
            }
        }

        /// <summary>
        /// Both invert flags read false until PlayerData is loaded.
        /// </summary>
        public bool Invert_Y
        {
            get { return MendelTools.SaveSystem.PlayerData != null ? MendelTools.SaveSystem.PlayerData.GameSettings.Invert_Y : false; }
        }

        public bool Invert_X
        {
            get { return MendelTools.SaveSystem.PlayerData != null ? MendelTools.SaveSystem.PlayerData.GameSettings.Invert_X : false; }
        }

        /// <summary>
        /// Set by other code and read every time TurnByInput runs; nothing in this class clears it.
        /// </summary>
        public Vector2 RotInput
        {
            get;
            set;
        }

        public void Start()
        {
            if (BodyTransfrom == null)
            {
                Debug.LogWarning(LogText.System(GetType() + " : BodyTranform not speficed. Using own transform."), this);
                BodyTransfrom = transform;
            }

            if (HeadTransform == null)
            {
                if (BodyTransfrom.childCount > 0)
                {
                    Debug.LogWarning(LogText.System(GetType() + " : HeadTransfom not speficed. Using first child of BodyTransform."), this);
                    HeadTransform = BodyTransfrom.GetChild(0);
                }
                else
                {
                    Debug.LogError(LogText.System(GetType() + " : HeadTransfom not speficed and BodyTransfrom has no children to attach to!"), this);
                }
            }
            // Caching comes after the fallbacks so the stored body and head rotations belong to
            // the transforms actually in use.
            _startRotBody = BodyTransfrom.localRotation;
            _startRotHead = HeadTransform.localRotation;
            _startRotRoot = transform.rotation;

            _startPosRoot = transform.position;
            _startPosCamera = AttachedCamera.transform.localPosition;
            _startRotCamera = AttachedCamera.transform.localRotation;
        }

        public void LateUpdate()
        {
            // doLook is true only when neither target is set; when both are set, MoveTarget wins
            // over LookTarget.
            bool doLook = false;
            if (LookTarget == null && MoveTarget == null)
            {
                doLook = true;
            }
            else if (MoveTarget != null)
            {
                // A sqrMagnitude of 0.001 is about 0.032 units. A unit-quaternion dot is
                // cos(angle/2), so a Dot of 0.997 is a gap of roughly 9 degrees.
                Vector3 posDif = _startPosRoot - MoveTarget.position;
                float angleToTarget = Quaternion.Dot(_startRotRoot, MoveTarget.rotation);
                if (posDif.sqrMagnitude > 0.001f || angleToTarget < 0.997f)
                {
                    transform.position = Vector3.Slerp(transform.position, MoveTarget.position, Time.deltaTime * lookAtSpeed);
                    transform.rotation = Quaternion.Slerp(transform.rotation, MoveTarget.rotation, Time.deltaTime * lookAtSpeed);
                }

                // Slerp from identity by a small step keeps only that fraction of the current
                // offset, e.g. 0.17 at 60 fps, so head and body snap most of the way to identity
                // in one frame.
                float headAngleToTarget = Quaternion.Dot(HeadTransform.transform.localRotation, Quaternion.identity);
                float bodyAngleToTarget = Quaternion.Dot(BodyTransfrom.transform.localRotation, Quaternion.identity);
                if (headAngleToTarget < 0.997f || bodyAngleToTarget < 0.997f)
                {
                    HeadTransform.transform.localRotation = Quaternion.Slerp(Quaternion.identity, HeadTransform.localRotation, Time.deltaTime * lookAtSpeed);
                    BodyTransfrom.transform.localRotation = Quaternion.Slerp(Quaternion.identity, BodyTransfrom.localRotation, Time.deltaTime * lookAtSpeed);
                }
            }
            else
            {
                if (LookTarget != null)
                {
                    // The direction to the target is taken in root-local space and flattened to
                    // XZ, so the body only yaws toward it.
                    Vector3 lookTargetPos = transform.InverseTransformDirection(LookTarget.position - transform.position).normalized;
                    var bodyTarget = Quaternion.LookRotation(new Vector3(lookTargetPos.x, 0, lookTargetPos.z), Vector3.up);
                    BodyTransfrom.transform.localRotation = Quaternion.Slerp(BodyTransfrom.transform.localRotation, bodyTarget, Time.deltaTime * lookAtSpeed);

                    // Taken in body-local space with x dropped, so the head supplies only the
                    // pitch left after the body's yaw.
                    var headTargetPos = BodyTransfrom.InverseTransformDirection(LookTarget.position - transform.position).normalized;
                    var headTarget = Quaternion.identity;
                    // A target behind the body has its z mirrored, so (0, 0.5, -0.8) gives the
                    // same pitch as (0, 0.5, 0.8) instead of a flip.
                    if (headTargetPos.z < 0)
                    {
                        headTarget = Quaternion.LookRotation(new Vector3(0, headTargetPos.y, -headTargetPos.z), Vector3.up);
                    }
                    else
                    {
                        headTarget = Quaternion.LookRotation(new Vector3(0, headTargetPos.y, headTargetPos.z), Vector3.up);
                    }
                    HeadTransform.transform.localRotation = Quaternion.Slerp(HeadTransform.localRotation, headTarget, Time.deltaTime * lookAtSpeed);
                }
            }

            // Input turning needs GameInstance.Current. Besides the no-target case, it is also
            // allowed while a LookTarget named LookAtTarget is set in the level named
            // Engineering_Bay.
            if (GameInstance.Current != null)
            {
                bool isVictoryActive = LookTarget != null && GameInstance.Current.CurrentLevel.name == "Engineering_Bay" && LookTarget.name == "LookAtTarget";
                if (isVictoryActive || doLook)
                {
                    TurnByInput();
                }
            }
        }

        /// <summary>
        /// Clearing both targets puts the next LateUpdate on the input-only path; then every cached
        /// pose is restored and body and head local positions are zeroed.
        /// </summary>
        public void OnReset()
        {
            LookTarget = null;
            MoveTarget = null;

            transform.position = _startPosRoot;
            transform.rotation = _startRotRoot;

            BodyTransfrom.localRotation = _startRotBody;
            BodyTransfrom.localPosition = Vector3.zero;

            HeadTransform.localRotation = _startRotHead;
            HeadTransform.localPosition = Vector3.zero;

            AttachedCamera.transform.localRotation = _startRotCamera;
            AttachedCamera.transform.localPosition = _startPosCamera;
        }

        private void TurnByInput()
        {
            // Until the root is within about 0.032 units and about 7 degrees (Dot 0.998) of its
            // start pose, this call only eases it back and ignores input.
            Vector3 posDif = _startPosRoot - transform.position;
            float angleToTarget = Quaternion.Dot(transform.rotation, _startRotRoot);
            if (posDif.sqrMagnitude > 0.001f || angleToTarget < 0.998f)
            {
                transform.position = Vector3.Slerp(transform.position, _startPosRoot, Time.deltaTime * lookAtSpeed);
                transform.rotation = Quaternion.Slerp(transform.rotation, _startRotRoot, Time.deltaTime * lookAtSpeed);
            }
            else
            {
                Vector2 rotInput = RotInput;
                // Read before cam is used below, because this getter is what assigns cam.
                float aspect = Aspect;

                // Input is scaled by field of view against 90 degrees. With fov 60 and aspect 1.5,
                // the horizontal value is 90, so xDiff equals input x, and yDiff is input y times
                // 60/90.
                float horizontalFov = cam.fieldOfView * aspect;
                float verticalFOV = cam.fieldOfView;
                float xDiff = rotInput.x * (horizontalFov / 90);
                float yDiff = rotInput.y * verticalFOV / 90;

                if (Invert_X)
                {
                    xDiff = -xDiff;
                }

                if (Invert_Y)
                {
                    yDiff = -yDiff;
                }

                float maxX, minX, maxY, minY;
                // Mobile controls, or a missing PC limit set, fall back to the symmetric limits.
                if (MendelTools.GlobalGameSettings.MobileControls || RotationLimitsPC == null)
                {
                    maxY = Max_Y_Rot;
                    minY = -Max_Y_Rot;
                    maxX = Max_X_Rot;
                    minX = -Max_X_Rot;
                }
                else
                {
                    maxY = RotationLimitsPC.Max_Y_Axis;
                    minY = RotationLimitsPC.Min_Y_Axis;
                    maxX = RotationLimitsPC.Max_X_Axis;
                    minX = RotationLimitsPC.Min_X_Axis;
                }

                // The saved turning speed scales the deltas only when positive; zero or negative
                // leaves them as they are.
                float fPSCameraTurningSpeed = MendelTools.SaveSystem.PlayerData.GameSettings.FPSCameraTurningSpeed;
                if (fPSCameraTurningSpeed > 0)
                {
                    xDiff = xDiff * fPSCameraTurningSpeed;
                    yDiff = yDiff * fPSCameraTurningSpeed;
                }

                // The yaw is applied in body-local space, then the signed angle of the resulting
                // forward about up is checked against the bounds.
                Quaternion turnX = BodyTransfrom.transform.localRotation * Quaternion.Euler(Vector3.up * xDiff);
                float angleBetweenTurnerX = Vector3.SignedAngle(Vector3.forward, turnX * Vector3.forward, Vector3.up);

                // Inside the open range the turn is kept; past a bound the body snaps to that
                // bound, e.g. 47 with maxX 45 sets yaw 45; exactly on a bound nothing changes.
                if (angleBetweenTurnerX < maxX && angleBetweenTurnerX > minX)
                {
                    BodyTransfrom.transform.localRotation = turnX;
                }
                else
                {
                    if (angleBetweenTurnerX > maxX)
                    {
                        BodyTransfrom.transform.localRotation = Quaternion.identity * Quaternion.Euler(Vector3.up * maxX);
                    }
                    else if (angleBetweenTurnerX < minX)
                    {
                        BodyTransfrom.transform.localRotation = Quaternion.identity * Quaternion.Euler(Vector3.up * minX);
                    }
                }

                // Vector3.left serves both as the turn axis and as the axis for measuring the
                // signed angle, so the measured pitch has the same sign as yDiff; the clamping
                // then matches the body case.
                Quaternion turnY = HeadTransform.transform.localRotation * Quaternion.Euler(Vector3.left * yDiff);
                float angleBetweenTurnerY = Vector3.SignedAngle(Vector3.forward, turnY * Vector3.forward, Vector3.left);
                if (angleBetweenTurnerY < maxY && angleBetweenTurnerY > minY)
                {
                    HeadTransform.transform.localRotation = turnY;
                }
                else
                {
                    if (angleBetweenTurnerY > maxY)
                    {
                        HeadTransform.transform.localRotation = Quaternion.identity * Quaternion.Euler(Vector3.left * maxY);
                    }
                    else if (angleBetweenTurnerY < minY)
                    {
                        HeadTransform.transform.localRotation = Quaternion.identity * Quaternion.Euler(Vector3.left * minY);
                    }
                }
            }
        }

        /// <summary>
        /// Fix actions are passed as closures, so they read HeadTransform and BodyTransfrom when
        /// invoked, not when registered.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if (BodyTransfrom == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("BodyTransform is missing, this is likely wrong and one should either revert / use the prefab for AmandaView", new UnityEngine.Object[0]);
            }

            if (HeadTransform == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("HeadTransform is missing, this is likely wrong and one should either revert / use the prefab for AmandaView", new UnityEngine.Object[0]);
            }

            if (BodyTransfrom != null && HeadTransform != null)
            {
                // The position check runs only once the parent is correct, so one pass reports at
                // most one of these two head problems.
                if (HeadTransform.parent != BodyTransfrom)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution("Invalid hierarchy : Head transfrom isn't the child of Body Transform.", HeadTransform, "Parent head to body ", () =>
                    {
                        HeadTransform.parent = BodyTransfrom;
                    });
                }
                else if (HeadTransform.localPosition.magnitude > 0.01f)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution("HeadTransforms local position is messed up and will cause wierd camera behavior.", HeadTransform, "Reset position", () =>
                    {
                        HeadTransform.localPosition = Vector3.zero;
                    });
                }
            }
            // Expects the camera at the head's local origin with no rotation; the fix zeroes both.
            if (AttachedCamera.transform.localRotation != Quaternion.identity || AttachedCamera.transform.localPosition.magnitude > 0.01f)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution("Attached camera should not have any rotation or position, move root instead instead.", HeadTransform, "Reset position", () =>
                {
                    AttachedCamera.transform.localPosition = Vector3.zero;
                    AttachedCamera.transform.localRotation = Quaternion.identity;
                });
            }
        }
    }
}
