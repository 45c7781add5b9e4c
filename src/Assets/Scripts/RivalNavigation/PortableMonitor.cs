/*
 * A touchable monitor that copies the settings of whichever game-view camera it targets onto its
 * own monitorCamera, and blanks the picture by zeroing the culling mask while disabled. Initialize
 * points it at the map view and stores its transform for OnReset. Events from the view controller,
 * nightfall, lockdown and monitor systems retarget it, disable it, start a three-second reboot
 * that re-enables it, or apply timed VHS tracking distortion. LateUpdate advances both timers and
 * keeps the camera pose following the attached camera in AmandaView.
 */
namespace TalvaTix {
	using PMobile.MultiTouch;
	using TalvaTix.Utilities;
	using UnityEngine;

	public class PortableMonitor : TouchableElement,
		IObserver<GameViewControllerEventArgs>,
		IObserver<NightFallEventArgs>,
		IObserver<LockdownEventArgs>,
		IObserver<MonitorEventArgs> {

		public Camera monitorCamera;
		public CameraFilterPack_VHS_Tracking VHSFilter;
		public CameraFilterPack_TV_ARCADE_2 Arcade2Filter;

		public bool MonitorDisabled { get; private set; }

		public GameView CurrentView { get; private set; }

		public Camera AttachedCamera { get; private set; }

		/// <summary>
		/// Monitor views use the monitor system's selected camera; every other view uses its own
		/// GameViewCamera.
		/// </summary>
		public void SetView(GameView view)
		{
			CurrentView = view;
			if (CurrentView.Type == GameViewTypes.MonitorView) {
				SetCamera(MendelTools.MonitorSystem.SelectedCamera.CameraComponent);
			} else {
				SetCamera(CurrentView.GameViewCamera);
			}
		}

		#region other things (for reboot option)

		public Camera RebootCamera;

		private Vector3 _defaultPosition;

		private Quaternion _defaultRotation;

		private TickTimer _rebootTimer = new TickTimer();

		private TickTimer _applyDistortionTimer = new TickTimer();

		#endregion other things (for reboot option)

		public override void Initialize()
		{
			SetView(MendelTools.GameViewController.MapGameView);
			SetCamera(CurrentView.GameViewCamera);
			// Captured once here, so OnReset always returns to the pose held at initialization.
			StoreStuffForRetry();
			Initialized = true;
		}

		private void StoreStuffForRetry()
		{
			_defaultRotation = transform.rotation;
			_defaultPosition = transform.position;
		}

		public void OnReset()
		{
			SetView(MendelTools.GameViewController.MapGameView);
			SetCamera(CurrentView.GameViewCamera);
			transform.position = _defaultPosition;
			transform.rotation = _defaultRotation;
		}

		/// <summary>
		/// Copies pose, projection, depth, clipping, clear flags and layer so monitorCamera renders
		/// what the target would render. A null target only zeroes the culling mask.
		/// </summary>
		public void SetCamera(Camera newTarget)
		{
			AttachedCamera = newTarget;
			if (newTarget != null) {
				monitorCamera.transform.position = AttachedCamera.transform.position;
				monitorCamera.transform.rotation = AttachedCamera.transform.rotation;
				monitorCamera.orthographic = AttachedCamera.orthographic;
				monitorCamera.orthographicSize = AttachedCamera.orthographicSize;
				monitorCamera.depth = AttachedCamera.depth;
				// Reapplies the current state so the culling mask is taken from the new camera, or
				// stays 0 while disabled.
				SetMonitorlDisabled(MonitorDisabled);
				if (CurrentView.Type == GameViewTypes.MapView) {
					monitorCamera.fieldOfView = AttachedCamera.fieldOfView;
				} else {
					monitorCamera.fieldOfView = AttachedCamera.fieldOfView;
				}
				monitorCamera.farClipPlane = AttachedCamera.farClipPlane;
				monitorCamera.nearClipPlane = AttachedCamera.nearClipPlane;
				monitorCamera.clearFlags = AttachedCamera.clearFlags;

				monitorCamera.gameObject.layer = AttachedCamera.gameObject.layer;

			} else {
				monitorCamera.cullingMask = 0;
			}
		}


		public void ShowMonitor()
		{
			if (!MonitorDisabled) {
				CurrentView.ShowGameView();
			} else {
				Debug.Log(LogText.System("Portable monitor disabled due to lockdown or insufficent power (nightfall)"));
			}
		}

		/// <summary>
		/// This is the only place the culling mask is restored from the attached camera; a mask of
		/// 0 renders no layers at all.
		/// </summary>
		public void SetMonitorlDisabled(bool value)
		{
			Debug.Log(LogText.Gameplay("monitor disabled" + value), this);
			MonitorDisabled = value;

			if (MonitorDisabled) {
				monitorCamera.cullingMask = 0;
			} else {
				monitorCamera.cullingMask = AttachedCamera.cullingMask;
			}
		}

		private void LateUpdate()
		{
			// While the reboot timer runs, RebootCamera is kept active. When Tick returns true, it
			// is hidden, the monitor is re-enabled and the timer is reset so this block stops
			// running.
			if (_rebootTimer.Running) {
				if (RebootCamera != null && RebootCamera.gameObject.activeInHierarchy == false) {
					RebootCamera.gameObject.SetActive(true);
				}
				if (_rebootTimer.Tick(Time.deltaTime)) {

					if (RebootCamera != null) {
						RebootCamera.gameObject.SetActive(false);
					}
					SetMonitorlDisabled(false);
					_rebootTimer.Reset();
				}
			}

			// The pose follows every frame only in AmandaView. In other views, the pose copied by
			// SetCamera stays fixed.
			if (AttachedCamera != null && MendelTools.GameViewController.CurrentViewType == GameViewTypes.AmandaView) {
				monitorCamera.transform.position = AttachedCamera.transform.position;
				monitorCamera.transform.rotation = AttachedCamera.transform.rotation;
			}

			if (_applyDistortionTimer.Running && _applyDistortionTimer.Tick(Time.deltaTime)) {
				ResetDirtortion();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			MendelTools.GameViewController.RegisterPortableMonitor(this);
			// RebootCamera is unparented, placed right after this object in sibling order and
			// moved to (2000, 2000, 2000), away from the level.
			if (RebootCamera != null) {
				RebootCamera.transform.SetParent(null);
				RebootCamera.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
				RebootCamera.transform.position = new Vector3(2000, 2000, 2000);
			}
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			MendelTools.GameViewController.DeregisterPortableMonitor(this);

		}

		public override void OnTapped(TouchTracker touch)
		{
			if (!Interactable) {
				return;
			}
			ShowMonitor();
		}

		private void SetPortableTargetVHSDistortion(float inVal)
		{
			VHSFilter.Tracking = inVal;
		}

		/// <summary>
		/// 0.02 is the resting tracking value that distortion returns to.
		/// </summary>
		public void ResetDirtortion()
		{
			_applyDistortionTimer.Reset();
			SetPortableTargetVHSDistortion(0.02f);
		}

		/// <summary>
		/// Light and Medium last 4 and Heavy 10, counted by Tick with deltaTime. Any other value
		/// leaves the filter and timer untouched.
		/// </summary>
		public void ShowDistortion(ScreenDistortion distortion)
		{
			switch (distortion) {
			case ScreenDistortion.Light:
				SetPortableTargetVHSDistortion(0.3f);
				_applyDistortionTimer.Start(4);
				break;
			case ScreenDistortion.Medium:
				SetPortableTargetVHSDistortion(1.0f);
				_applyDistortionTimer.Start(4);
				break;
			case ScreenDistortion.Heavy:
				SetPortableTargetVHSDistortion(2.0f);
				_applyDistortionTimer.Start(10);
				break;
			default:
				break;
			}
		}

		public void HandleEvent(object sender, GameViewControllerEventArgs args)
		{
			if (args.GameView == null) {
				return;
			}
			// Entering AmandaView shows monitorCamera. Monitor and map views retarget it and hide
			// it; any other view only hides it.
			if (args.Event == GameViewControllerEventArgs.EventType.EnteredGameView) {
				//if entered amanda view, enable
				if (args.GameViewType == GameViewTypes.AmandaView) {
					monitorCamera.gameObject.SetActive(true);
				} else {
					if (args.GameViewType == GameViewTypes.MonitorView || args.GameViewType == GameViewTypes.MapView) {
						SetView(args.GameView);
					}
					monitorCamera.gameObject.SetActive(false);
				}

			}
		}

		public void HandleEvent(object sender, NightFallEventArgs args)
		{
			// Nightfall and lockdown events are ignored unless the play session is in progress.
			if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) {
				return;
			}

			if (args.Event == NightFallEventArgs.EventType.Distortion) {
				// For example, Remaining 200 gives Light, 50 gives Medium and 5 gives Heavy.
				// Exactly 10 matches no branch, so the distortion does not change.
				if (args.Remaining > 150) {
					ShowDistortion(ScreenDistortion.Light);
				} else {
					if (args.Remaining > 10) {
						ShowDistortion(ScreenDistortion.Medium);
					} else {
						if (args.Remaining < 10) {
							ShowDistortion(ScreenDistortion.Heavy);
						}
					}
				}
			}

			// This checks every nightfall event, not just Distortion; the MonitorDisabled guard
			// stops it from repeating the view switch.
			if (args.NightfallActive == true && MonitorDisabled == false) {
				SetMonitorlDisabled(true);
				MendelTools.GameViewController.FindAndSetAmandaView();
			}
		}

		public void HandleEvent(object sender, LockdownEventArgs args)
		{
			if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) {
				return;
			}

			switch (args.Event) {
			// Attach is ignored.
			case LockdownEventArgs.EventType.Attach:
				break;
			case LockdownEventArgs.EventType.StartLockdown:
				SetMonitorlDisabled(true);
				MendelTools.GameViewController.FindAndSetAmandaView();
				break;
			case LockdownEventArgs.EventType.StopLockdown:
				// Stopping the lockdown does not re-enable the monitor at once. LateUpdate does
				// that after the 3-unit reboot timer completes.
				_rebootTimer.Start(3);

				break;
			default:
				break;
			}
		}

		public void HandleEvent(object sender, MonitorEventArgs args)
		{
			if (args.Event == MonitorEventArgs.EventType.MonitorChanged) {
				// This retargets to the selected camera without changing CurrentView.
				SetCamera(MendelTools.MonitorSystem.SelectedCamera.CameraComponent);
			}
		}


	}
}
