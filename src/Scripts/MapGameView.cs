using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Rendering;
using UnityEngine.PostProcessing;
using static MendelTools;
using TalvaTix.Utilities;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace TalvaTix
{
    /// <summary>
    /// GameView that renders world map in camera.
    /// </summary>
    public class MapGameView : GameView, IObserver<GameViewControllerEventArgs>, IObserver<NightFallEventArgs>, IObserver<PoweredMachineEventArgs>, IValidatable
    {
        /// <summary>
        /// MapRender texture shown in MonitorView.
        /// </summary>
        [Tooltip("MapRender texture shown in MonitorView.")]
        public Camera MonitorRenderTextureCamera;
        [Tooltip("Should the rendertexture also take zoom and pan in to account.")]
        public bool MatchRenderTextureCamera;

        public CameraFilterPack_VHS_Tracking VHSFilter;
        public CameraFilterPack_TV_ARCADE_2 Arcade2Filter;
        public CameraFilterPack_TV_Artefact ArtefactFilter;

        private float _defaultOrthoSize;
        private float _defaultDistance;

        private float _minX;
        private float _maxX;

        private float _minZ;
        private float _maxZ;

        private float _currentZoom = 1f;

        private Vector3 _applyPosition;

        TickTimer _applyDistortionTimer = new TickTimer();
        TickTimer _applyLowPowerDistortionTimer = new TickTimer();

        Vector3 origPos;
        bool limitsGottenOnce = false;
        public bool debugSpamGetLimits = false;
        float timeTrackingBeenSameValue = 0f;
        bool grainBeenKilled = false;

        public static float timeBeenRunningSlow = 0;

        float lastVHSDistortionAtEndOfFrame = -100f;
        float targetVHSDistortionValue = 0f;

        
        [Header("DEBUG, READONLY")]
        public float smoothedOutFpsValueInMapView = 40f;

        public void ApplyZoom(float zoomDelta)
        {
            _currentZoom = Mathf.Clamp(_currentZoom + zoomDelta, 0.2f, 1f);
        }

        public void MoveCamera(Vector2 moveDelta)
        {
            _applyPosition += new Vector3(moveDelta.x, 0f, moveDelta.y);
        }

        public override void ActivateCamera()
        {
            base.ActivateCamera();
        }

        public override void DeactivateCamera()
        {
            base.DeactivateCamera();
        }

        void SetMonitorMapRenderTextureActive(bool value)
        {
            if(MonitorRenderTextureCamera != null)
            {
                MonitorRenderTextureCamera.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogError(LogText.SystemError(GetType().Name + "Missing MonitorRenderTextureCamera"));
            }
        }
        protected override void Awake()
        {
            GetLimits();

            base.Awake();
        }

        [LannovanRandomUtils.InspectorButton]
        public void GetLimits()
        {
            if (limitsGottenOnce == true)
            {
                GameViewCamera.transform.position = origPos;
            }

            _defaultOrthoSize = GameViewCamera.orthographicSize;
            _defaultDistance = GameViewCamera.transform.localPosition.y;

            _applyPosition = GameViewCamera.transform.localPosition;

            if (limitsGottenOnce == false)
            {
                origPos = GameViewCamera.transform.position;
            }

            _maxX = RightEdge.x + 1;
            _minX = LeftEdge.x - 1;

            _maxZ = TopEdge.z + 1;
            _minZ = BottomEdge.z - 1;

            limitsGottenOnce = true;
        }

        void LateUpdate()
        {
            if (debugSpamGetLimits)
            {
                GetLimits();
            }

            if (Initialized == false)
            {
                return;
            }

            
            if (Mathf.Approximately(VHSFilter.Tracking, lastVHSDistortionAtEndOfFrame) == false)
            {
                if (MendelDebug.DoHeavyLogging)
                    Debug.Log("EXTERNAL CHANGES TO VHSFilter.Tracking DETECTED " + VHSFilter.Tracking);

   
                SetTargetVHSDistortion(VHSFilter.Tracking);
            }
            else if(Mathf.Approximately(VHSFilter.Tracking, 0.02f) == false && _applyDistortionTimer.Running == false)
            {
                float tempTimeStep = Mathf.Clamp(Time.deltaTime, 0f, 0.2f);
                timeTrackingBeenSameValue += tempTimeStep;

                if(timeTrackingBeenSameValue > 1.0f)
                {
                    timeTrackingBeenSameValue = 0f;

                    Debug.Log("VHS TRACKING EFFECT STUCK - RESETTING");
                    ResetDirtortion();
                }
            }


            if (GameViewCamera.orthographic)
            {
                GameViewCamera.orthographicSize = _defaultOrthoSize * _currentZoom;
            }
            else
            {
                _applyPosition.y = _defaultDistance * _currentZoom;
            }
            
            GameViewCamera.transform.localPosition = _applyPosition;

            _rightEdge = RightEdge;
            _leftEdge = LeftEdge;
            _bottomEdge = BottomEdge;
            _topEdge = TopEdge;

            if (RightEdge.x > _maxX)
            {
                _applyPosition.x -= RightEdge.x - _maxX;
            }
            else if (LeftEdge.x < _minX)
            {
                _applyPosition.x += _minX - LeftEdge.x;
            }

            if (TopEdge.z > _maxZ)
            {
                _applyPosition.z -= TopEdge.z - _maxZ;
            }
            else if (BottomEdge.z < _minZ)
            {
                _applyPosition.z += _minZ - BottomEdge.z;
            }

            GameViewCamera.transform.localPosition = _applyPosition;

            if (_applyDistortionTimer.Running)
            {
                if (_applyDistortionTimer.Tick(Time.deltaTime))
                {
                    ResetDirtortion();
                }
            }

            if (_applyLowPowerDistortionTimer.Running)
            {
                if (_applyLowPowerDistortionTimer.Tick(Time.deltaTime))
                {
                    ResetLowPowerDistortion();
                }
            }
            else if (ArtefactFilter != null && ArtefactFilter.Fade > 0f)
            {
                Debug.LogError(LogText.SystemError("Incorrect ArtefactFilter FADE while Low Power distortion not running. This is not supported"));
                ResetLowPowerDistortion();
            }

            ////Now that settings are got, let's adjust them according to situation:
            if (IsCurrentView)
                AdaptiveMapViewEffsTick();
            
            lastVHSDistortionAtEndOfFrame = VHSFilter.Tracking;
        }

        void AdaptiveMapViewEffsTick()
        {
            float approximateDeltatimeOfTrueFPS;
            if (Time.unscaledDeltaTime > 1.0f)
                approximateDeltatimeOfTrueFPS = 0.033f;
            else
                approximateDeltatimeOfTrueFPS = Time.unscaledDeltaTime;

            //slow movement towards the real fps.
            float lastSmoothedDeltatime = 1f / smoothedOutFpsValueInMapView;
            lastSmoothedDeltatime = Mathf.MoveTowards(lastSmoothedDeltatime, approximateDeltatimeOfTrueFPS,
                Time.unscaledDeltaTime * 0.001f);

            smoothedOutFpsValueInMapView = 1 / lastSmoothedDeltatime;


            if (IsRunningSlow)
            {
                timeBeenRunningSlow += Time.unscaledDeltaTime;
            }
            else if (BeenRunningSlow == false)
            {
                timeBeenRunningSlow = 0;
            }


            float resulting = targetVHSDistortionValue;
            if (resulting < 0.03f && BeenRunningSlow)
            {
                resulting = 0f;
            }

            VHSFilter.Tracking = resulting;
            bool shouldVHSBeEnabled = resulting > 0.01f;
            
            if (this.VHSFilter.enabled != shouldVHSBeEnabled)
            {
                Debug.Log("Set VHS filter effect script to:" + shouldVHSBeEnabled);
                this.VHSFilter.enabled = shouldVHSBeEnabled;
            }


            bool dealWithGrain = BeenRunningSlow;

            if (dealWithGrain && (grainBeenKilled == false))
            {
                string logMessage = "GAME IS RUNNING SLOW IN MAP VIEW - DISABLING GRAIN (vhs effect will also be disabled conditionally from now on)";
                Debug.Log(logMessage);
                DrarenixImportantLog.Log(logMessage, 5.0f, false);
                grainBeenKilled = true;

                PostProcessingBehaviour postproBeh = GameViewCamera.GetComponent<PostProcessingBehaviour>();

                if (postproBeh == null) return;

                PostProcessingProfile profile = postproBeh.profile;

                if (profile == null) return;

                PostProcessingProfile profileEditable = Instantiate<PostProcessingProfile>(profile);

                postproBeh.profile = profileEditable;

                GrainModel grain = profileEditable.grain;
                DrarenixMendelUtils.DebugRunCorout(DisablingGrainNicely(grain));
            }
        }

        IEnumerator DisablingGrainNicely(GrainModel grain)
        {
            yield return DrarenixMendelUtils.TweenValueAndIterate(grain.settings.intensity, 0.0f, 3.0f, (x) =>
            {
                var fx_settings = grain.settings;
                fx_settings.intensity = x;
                grain.settings = fx_settings;
            });
            Debug.Log("MAP VIEW GRAIN KILLED");
            grain.enabled = false;
        }

        public static bool BeenRunningSlow
        {
            get { return timeBeenRunningSlow > 10f; }
        }

        public bool IsRunningSlow
        {
            get {
                return smoothedOutFpsValueInMapView < 24;
            }
        }

        public void ApplyDelay()
        {
            SetTargetVHSDistortion(0.02f);
            _applyDistortionTimer.Start(UnityEngine.Random.Range(5.0f, 10f));
        }

        public override void Initialize()
        {
            _defaultOrthoSize = GameViewCamera.orthographicSize;
            _defaultDistance = GameViewCamera.transform.position.y;
            if (GameViewCamera.orthographic && GameViewCamera.orthographicSize == 0f)
            {
                Debug.LogError(LogText.JustNo("orthographicSize can't be zero"));
                return;
            }
            Initialized = true;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.GameViewController.Attach(this);
            MendelTools.NightFallSystem.Attach(this);
            MendelTools.PowerSystem.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.GameViewController.Detach(this);
            MendelTools.NightFallSystem.Detach(this);
            MendelTools.PowerSystem.Detach(this);
        }

        #region Validatable
#if UNITY_EDITOR
[LannovanRandomUtils.InspectorButton(false)]
#endif
        public void AssertVariableDataIsValid()
        {
            if (MonitorRenderTextureCamera == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + " : Missing reference to monitorRenderTextureCamera, map will not render in monitor view.",  this);
                return;
            }

            if (GameViewCamera.orthographic != MonitorRenderTextureCamera.orthographic)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType().Name + " : MonitorRenderTextureCamera has different projection from GameViewCamera", MonitorRenderTextureCamera, "Set to same projection",()=> 
                {
                    MonitorRenderTextureCamera.orthographic = GameViewCamera.orthographic;
                });

            }

            

            if (MonitorRenderTextureCamera.targetTexture == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + " : MonitorRenderTextureCamera Missing reference to target texture, map will not render in Monitor Camera", this);
            }

            foreach (var cam in GameObject.FindObjectsOfType<Camera>())
            {
                if (cam.targetTexture == null) continue;

                if (cam != MonitorRenderTextureCamera && cam.targetTexture == MonitorRenderTextureCamera.targetTexture)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + " : Multiple cameras rendering to same texture as MonitorRenderTextureCamera, please remove duplicates.", cam);
                }
            }

            if (GameViewCamera.transform.position.y + 1.0f > GameViewCamera.farClipPlane)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + "GameViewCamera far-cliplane value might be insufficent and might not render", GameViewCamera);
            }

            if (MonitorRenderTextureCamera.transform.position.y + 1.0f > MonitorRenderTextureCamera.farClipPlane)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + "MonitorRenderTextureCamera far clip plane  value might be insufficent and might not render", MonitorRenderTextureCamera);
            }
        }
        #endregion

        /// <summary>
        /// Reset vhs distortion to its default value.
        /// </summary>
        public void ResetDirtortion()
        {
            _applyDistortionTimer.Reset();

            SetTargetVHSDistortion(0.02f);
        }

        void SetTargetVHSDistortion(float inVal)
        {
            Debug.Log("SetTargetVHSDistortion " + inVal);
            targetVHSDistortionValue = inVal;
        }

        /// <summary>
        /// Show specific distortion effect on camera.
        /// </summary>
        /// <param name="distortion">The screen distortion type.</param>
        public void ShowDistortion(ScreenDistortion distortion)
        {
            switch (distortion)
            {
                case ScreenDistortion.Light:
                    SetTargetVHSDistortion(0.3f);
                    
                    _applyDistortionTimer.Start(4f);
                    break;
                case ScreenDistortion.Medium:
                    SetTargetVHSDistortion(1f);
                    _applyDistortionTimer.Start(4f);
                    break;
                case ScreenDistortion.Heavy:
                    SetTargetVHSDistortion(2f);
                    _applyDistortionTimer.Start(10f);
                    break;
                default:
                    break;
            }
        }

        public void ShowLowPowerDistortion(ScreenDistortion distortion)
        {
            if (_applyLowPowerDistortionTimer.Running) return;
            switch (distortion)
            {
                case ScreenDistortion.Light:
                    if (ArtefactFilter != null)
                    {
                        ArtefactFilter.enabled = true;
                        ArtefactFilter.Fade = 0.172f;
                        _applyLowPowerDistortionTimer.Start(0.5f);
                    }
                    break;
                case ScreenDistortion.Medium:
                    if (ArtefactFilter != null)
                    {
                        ArtefactFilter.enabled = true;
                        ArtefactFilter.Fade = 1f;
                        _applyLowPowerDistortionTimer.Start(0.5f);
                    }
                    break;
                case ScreenDistortion.Heavy:
                    if (ArtefactFilter != null)
                    {
                        ArtefactFilter.enabled = true;
                        ArtefactFilter.Fade = 1f;
                        _applyLowPowerDistortionTimer.Start(0.5f);
                    }
                    break;
                default:
                    break;
            }
        }

        public void ResetLowPowerDistortion()
        {
            _applyLowPowerDistortionTimer.Reset();
            if (ArtefactFilter != null)
            {
                ArtefactFilter.enabled = false;
                ArtefactFilter.Fade = 0f;
            }
        }

        public void HandleEvent(object sender, GameViewControllerEventArgs args)
        {
            if (Initialized == false) return;

            if (args.Event == GameViewControllerEventArgs.EventType.EnteredGameView)
            {
                if (args.GameViewType == GameViewTypes.MonitorView)
                {
                    SetMonitorMapRenderTextureActive(true);
                }
                else
                {
                    SetMonitorMapRenderTextureActive(false);
                }
            }
        }

        /// <summary>
        /// Public method for handling night events like day start and distortion.
        /// </summary>
        /// <param name="sender">The object that sends the night event.</param>
        /// <param name="args">Night event args, event data.</param>
        public void HandleEvent(object sender, NightFallEventArgs args)
        {
            if (args.Event == NightFallEventArgs.EventType.DayStarts)
            {
                ResetDirtortion();
            }

            if (args.Event == NightFallEventArgs.EventType.Distortion)
            {
                if (args.Remaining > 150f)
                {
                    ShowDistortion(ScreenDistortion.Light);
                }
                else if (args.Remaining > 10f)
                {
                    ShowDistortion(ScreenDistortion.Medium);
                }
                else if (args.Remaining < 10f)
                {
                    ShowDistortion(ScreenDistortion.Heavy);
                }
            }
        }

        public void HandleEvent(object sender, PoweredMachineEventArgs args)
        {
            if(MendelTools.PowerSystem.MaxiniumPower == 0)
            {
                return;
            }

            if (args.Event == PoweredMachineEventArgs.EventType.PoweredUp)
            {
                if (MendelTools.PowerSystem.RemainingPower == 0)
                {
                    ShowLowPowerDistortion(ScreenDistortion.Light);
                }
            }
            else if (args.Event == PoweredMachineEventArgs.EventType.InsuffientPower)
            {
                if (MendelTools.PowerSystem.RemainingPower == 0)
                {
                    ShowLowPowerDistortion(ScreenDistortion.Medium);
                }
            }
        }

        public bool FullyZoomedOut
        {
            get { return _currentZoom > 0.99f; }
        }

        public float Zoom
        {
            get { return _currentZoom; }
            set { _currentZoom = Mathf.Clamp(value, 0.2f, 1f); }
        }

        public bool Flipped
        {
            get { return Vector3.Dot(transform.forward, Vector3.forward) < 0; }
        }

        private ScreenDistortion _screenDistortion;
        public ScreenDistortion ScreenDistortion
        {
            get { return _screenDistortion; }
            private set { _screenDistortion = value; }
        }

        /// <summary>
        /// X local position of left edge of camera viewport.
        /// </summary>
        public Vector3 LeftEdge
        {
            get 
            {
                _leftEdge = transform.InverseTransformPoint(GameViewCamera.ViewportToWorldPoint(new Vector3(0f, 0.5f, GameViewCamera.transform.position.y)));
                return _leftEdge;
            }
        }


        Vector3 _leftEdge;
        Vector3 _rightEdge;
        Vector3 _topEdge;
        Vector3 _bottomEdge;
   

        /// <summary>
        /// X local position of right edge of camera viewport.
        /// </summary>
        public Vector3 RightEdge
        {
            get 
            {
                _rightEdge = transform.InverseTransformPoint(GameViewCamera.ViewportToWorldPoint(new Vector3(1f, 0.5f, GameViewCamera.transform.position.y)));
                return _rightEdge;
            }
        }

        /// <summary>
        /// Z local position of top edge of camera viewport.
        /// </summary>
        public Vector3 TopEdge
        {
            get
            {
                _topEdge = transform.InverseTransformPoint(GameViewCamera.ViewportToWorldPoint(new Vector3(0.5f, 1f, GameViewCamera.transform.position.y)));
                return _topEdge;
            }
        }

        /// <summary>
        /// Z local position of bottom edge of camera viewport.
        /// </summary>
        public Vector3 BottomEdge
        {
            get
            {
                _bottomEdge = transform.InverseTransformPoint(GameViewCamera.ViewportToWorldPoint(new Vector3(0.5f, 0f, GameViewCamera.transform.position.y)));
                return _bottomEdge;
            }
        }
    }

    [Serializable]
    /// <summary>
    /// Wall collider boundaries for camera movement.
    /// </summary>
    public class LevelBounds
    {
        /// <summary>
        /// TransForm with position of most right and top wall.
        /// </summary>
        public Transform MaxBounds;
        /// <summary>
        /// TransForm with position of most left and bottom wall.
        /// </summary>
        public Transform MinBound;
    }
}
