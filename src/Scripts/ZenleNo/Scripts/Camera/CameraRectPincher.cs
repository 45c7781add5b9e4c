/*
 * Narrows the target camera's viewport so it leaves a left and right margin, in pixels, scaled
 * against a 2048x1536 reference resolution. Because of ExecuteInEditMode, Update recalculates the
 * rect every frame, in the editor as well as in play mode. After that it sets the vertical field
 * of view so that the horizontal field of view stays at horizontalFov for the camera's new aspect.
 */
using System.Xml.Schema;
using UnityEngine;

namespace TalvaTix
{
    [ExecuteInEditMode]
    public class CameraRectPincher : ExtendedBehavior, IValidatable
    {
        public Camera targetCamera;
        public float horizontalFov = 60f;

        Vector3 maxViewportPoint;
        Vector3 minViewportPoint;

        public int LeftOffset = 150;
        public int RightOffset = 150;
        private Vector3 _minPosition;
        private Vector3 _maxPosition;
        [Range(0, 1)]
        public float MatchWidthOrHeight = 0;

        public override void Initialize()
        {
            PinchCameraRect();
            Initialized = true;
        }

        private void CalculateMinMax()
        {
            Vector2 screenRect = new Vector2(Screen.width, Screen.height);
            int ReferenceWidth = 2048; 
            int ReferenceHeight = 1536;
            float logBase = 2f;
            // The scale is a weighted average of the width and height ratios taken in log2 space,
            // like a canvas scaler. For example, at 1024x768 both ratios are 0.5, so both logs are
            // -1 and the scale is 0.5, which turns a LeftOffset of 150 into 75 pixels.
            float logWidth = Mathf.Log(screenRect.x / ReferenceWidth, logBase);
            float logHeight = Mathf.Log(screenRect.y / ReferenceHeight, logBase);
            float logWeightedAverage = Mathf.Lerp(logWidth, logHeight, MatchWidthOrHeight);
            float scaleFactor = Mathf.Pow(logBase, logWeightedAverage);
            
            _minPosition = new Vector3((LeftOffset * scaleFactor), 0);
            _maxPosition = new Vector3(screenRect.x - (RightOffset * scaleFactor), screenRect.y);
        }

        void PinchCameraRect()
        {
            CalculateMinMax();
            if (targetCamera == null)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + "targetCamera missing"), this);
                targetCamera = FetchComponent<Camera>();
                
            }

            // The rect is reset to full screen first, because ScreenToViewportPoint depends on the
            // camera's current rect and would otherwise build on the previous pinch.
            targetCamera.rect = new Rect(Vector2.zero, Vector2.one);

            minViewportPoint = targetCamera.ScreenToViewportPoint(_minPosition);
            maxViewportPoint = targetCamera.ScreenToViewportPoint(_maxPosition);

            // Expand the wiever position into width and height
            for(int i = 0; i < 3; i++)
            {
                // Turns the max corner into a size. At 1024 wide with 75-pixel margins, x runs
                // from about 0.073 to 0.927, so the width becomes about 0.854.
                maxViewportPoint[i] -= minViewportPoint[i]; 
            }

            targetCamera.rect = new Rect(minViewportPoint, maxViewportPoint);
            targetCamera.fieldOfView = calcVertivalFOV(horizontalFov, targetCamera.aspect);
        }
        float calcVertivalFOV(float hFOVInDeg, float aspectRatio)
        {
            float hFOV = hFOVInDeg * Mathf.Deg2Rad;
            // Worked example: with hFOV of 60 degrees and an aspect of 2, tan 30 degrees is about
            // 0.577, half of that is 0.289, and twice its arctangent gives about 32.2 degrees.
            float vFOV = 2 * Mathf.Atan(Mathf.Tan(hFOV / 2) / aspectRatio);
            float vFOVInDeg = vFOV * Mathf.Rad2Deg;
            return vFOVInDeg;
        }

        void Update()
        {
            PinchCameraRect();
        }

        public void AssertVariableDataIsValid()
        {
            if(targetCamera == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType().Name + ": Missing targetCamera", this, "Try getcomponent", () => { targetCamera = FetchComponent<Camera>(); });
            }
        }
    }
}
