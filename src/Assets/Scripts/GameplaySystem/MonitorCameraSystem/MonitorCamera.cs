/*
 * Makes a touch-selectable surveillance camera that tracks which actors it can see, sends monitor
 * events to attached observers, and sets its map marker's scale and colour from its selection,
 * disabled state and the current game view. Initialize must run first: it finds the child Camera
 * (left inactive), the optional pincher and the marker's default scales, and several methods do
 * nothing until it succeeds. MonitorCameraUpdate, driven by an outside caller, compares the actors
 * currently visible against ActorsInView and raises sighted or lost events only when that changes.
 * A Xeno sighting also starts a VHS distortion that the same update hides after about a second.
 */
using System;
namespace TalvaTix {
	using System.Collections.Generic;
	using Articy.Unity;
	using PMobile.MultiTouch;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.Serialization;

	/*
	Monitor camera registers with the MonitorSystem and the GameViewController.
	 */
	public class MonitorCamera : TouchableElement, IValidatable, IObserver<GameViewControllerEventArgs>, ISubject<MonitorEventArgs> {

		/// <summary>
		/// Range is 1 to 6. It supplies the fallback RoomID "Camera N" and is checked for
		/// duplicates by AssertVariableDataIsValid.
		/// </summary>
		[Range(1, 6)]
		public int Index = 1;
		public bool DefaultCamera = false;

		/// <summary>
		/// Keeps values that were serialized under the old field name.
		/// </summary>
		[FormerlySerializedAs("RoomName")]
		public string RoomID = string.Empty;

		/// <summary>
		/// Initialize overwrites this with the first Camera found under CameraHandle.
		/// </summary>
		public Camera CameraComponent;
		public GameObject CameraHandle;
		public GameObject MapVisual;

		public ActorDetector ActorDetector;
		/// <summary>
		/// An actor is in this list once a sighted event has been raised for it and no lost event
		/// yet.
		/// </summary>
		private List<ActorController> _actorsInView = new List<ActorController>();

		/// <summary>
		/// Both scales are captured in Initialize. The monitor scale is the map scale times
		/// MonitorViewMonitorCameraSize, so (1,1,1) with a size of 0.5 gives (0.5,0.5,0.5).
		/// </summary>
		private Vector3 _defaultMapVisualScale;
		private Vector3 _defaultMonitorVisualScale;
		public bool DisableOnStart = false;

		/// <summary>
		/// While this object is active in the hierarchy, any Xeno counts as in view, whatever the
		/// detector and frustum say.
		/// </summary>
		public GameObject XenoInViewIfActive;
		private bool _xenoInViewIfActiveStatePrev;

		/// <summary>
		/// -1 means no distortion is running. Otherwise it holds the Time.time at which
		/// ShowDistortion started.
		/// </summary>
		private float _alienSightedTimeStamp = -1;

		/// <summary>
		/// One multicast delegate holding every attached observer's HandleEvent.
		/// </summary>
		private EventHandler<MonitorEventArgs> handler;

		public bool Disabled { get; private set; }
		public bool Highlighted { get; private set; }

		public CameraRectPincher CameraPincher { get; private set; }

		//Should be used for checks against this!
		private SpriteRenderer _mapViewSprite;
		/// <summary>
		/// Searches MapVisual itself first, then its children. If neither has a SpriteRenderer, the
		/// result stays null and the search repeats on every access.
		/// </summary>
		public SpriteRenderer MapViewSprite
		{
			get
			{
				if (_mapViewSprite == null) {
					_mapViewSprite = MapVisual.GetComponent<SpriteRenderer>();
				}
				if (_mapViewSprite == null) {
					_mapViewSprite = MapVisual.GetComponentInChildren<SpriteRenderer>();
				}
				return _mapViewSprite;
			}
		}

		private TextMesh _roomText;

		/// <summary>
		/// Found lazily among CameraHandle's children.
		/// </summary>
		public TextMesh RoomText {
			get
			{
				if (_roomText == null) {
					_roomText = CameraHandle.GetComponentInChildren<TextMesh>();
				}
				return _roomText;
			}
		}

		private CameraFilterPack_VHS_Tracking _vhsEffect;

		/// <summary>
		/// Stays null while CameraComponent is unset or has no such filter.
		/// </summary>
		public CameraFilterPack_VHS_Tracking VHSEffect
		{
			get
			{
				if (_vhsEffect == null) {
					if (CameraComponent != null) {
						_vhsEffect = CameraComponent.GetComponent<CameraFilterPack_VHS_Tracking>();
					}
				}
				return _vhsEffect;
			}
		}

		/// <summary>
		/// HideDistortion sets Tracking to 0.02, which is not greater than 0.02, so this reads
		/// false then. ShowDistortion's 0.8 makes it true.
		/// </summary>
		public bool EffectActive
		{
			get
			{
				if (VHSEffect != null) {
					return VHSEffect.Tracking > 0.02f;
				}
				return false;
			}
		}

		/// <summary>
		/// The setter replaces the list reference instead of copying into the existing list.
		/// </summary>
		public List<ActorController> ActorsInView
		{
			get
			{
				return _actorsInView;
			}

			set
			{
				_actorsInView = value;
			}
		}


		/// <summary>
		/// Recolours the marker and notifies observers even when the value has not changed.
		/// </summary>
		public void SetDisabled(bool value)
		{
			Disabled = value;

			if (Disabled) {
				if (MapViewSprite != null) {
					MapViewSprite.color = MendelTools.GlobalGameSettings.DisabledMonitorCameraColor;
				}
				if (handler != null) {
					handler(this, MonitorEventArgs.MonitorDisabled(this));
				}
			} else {
				if (MapViewSprite != null) {
					MapViewSprite.color = MendelTools.GlobalGameSettings.DefaultMonitorCameraColor;
				}
				if (handler != null) {
					handler(this, MonitorEventArgs.MonitorEnabled(this));
				}
			}
		}

		#region Unity callbacks
		/// <summary>
		/// Paired with the RemoveListener in OnDestroy so a destroyed camera stops receiving
		/// language changes.
		/// </summary>
		private void Start()
		{
			ArticyDatabase.Localization.OnLanguageChanged.AddListener(OnLanguageChanged);

		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			ArticyDatabase.Localization.OnLanguageChanged.RemoveListener(OnLanguageChanged);
		}
		#endregion

		private void OnLanguageChanged(string aOldLanguage, string aNewLanguage)
		{
			UpdateName();
		}

		/// <summary>
		/// Only stores the flag and raises the event; the visuals are left to observers.
		/// </summary>
		public void SetHighlight(bool value)
		{
			Highlighted = value;
			if (handler != null) {
				handler(this, MonitorEventArgs.HighlightChanged(this));
			}
		}

		/// <summary>
		/// Initialized is set only when CameraHandle exists. Without it, every call logs the error
		/// again and reapplies DisableOnStart.
		/// </summary>
		public override void Initialize()
		{
			if (Initialized) {
				return;
			}

			if (DisableOnStart) {
				SetDisabled(true);
			}


			if (CameraHandle != null) {
				CameraComponent = FetchComponentInChildren<Camera>(CameraHandle);
				if (CameraComponent != null) {
					CameraComponent.gameObject.SetActive(false);

					CameraPincher = FetchComponent<CameraRectPincher>(CameraComponent.gameObject);

					if (CameraPincher != null) {
						CameraPincher.Initialize();
					}
				}
				if (string.IsNullOrEmpty(RoomID)) {
					Debug.LogWarning(LogText.System("Camera has not been assigned RoomName, using default"), this);
					RoomID = "Camera " + Index;
				}
				if (MapVisual != null) {
					_defaultMapVisualScale = MapVisual.transform.localScale;
					_defaultMonitorVisualScale = MapVisual.transform.localScale * MendelTools.GlobalGameSettings.MonitorViewMonitorCameraSize;
				}
				UpdateName();
				Initialized = true;
			} else {
				Debug.LogError(LogText.SystemError("Unable to initialize, MonitorCamera " + name + " missing reference to CameraHandle"), this);
			}

		}

		/// <summary>
		/// RoomID serves as the localization key for the room label.
		/// </summary>
		private void UpdateName()
		{
			string monitorText = Localize.FromID(RoomID);

			SetMonitorText(monitorText);
		}

		public void MonitorCameraUpdate()
		{
			// Without a detector, the camera never tracks actors and its distortion timer never
			// advances.
			if (ActorDetector == null) {
				return;
			}

			//alien activity on camera.
			if (_alienSightedTimeStamp > 0) {
				float alienAppearTime = Time.time - _alienSightedTimeStamp;
				if (alienAppearTime > 1.0f) {
					HideDistortion();
				} else {
					Debug.Log("Showing effect on camera " + alienAppearTime);
				}

			}

			bool xenoInView = false;

			if (XenoInViewIfActive != null && XenoInViewIfActive.activeInHierarchy) {
				xenoInView = true;
			}

			// Computed once per call and reused for every actor.
			Plane[] cameraPlanes = GeometryUtility.CalculateFrustumPlanes(CameraComponent);

			for (int i = 0; i < MendelTools.ActorTracker.Actors.Count; i++) {
				ActorController actor = MendelTools.ActorTracker.Actors[i];
				// Actors with no HitCollider are skipped entirely, so they are never added to or
				// removed from ActorsInView.
				if (actor.HitCollider == null) {
					continue;
				}
				bool inView = false;

				if (xenoInView == true && actor.Character == Characters.Xeno) {
					inView = true;
				} else {
					// Outside the forced-Xeno case, an actor is in view only if it is inside the
					// detector, its collider bounds intersect the frustum, and it is not on the
					// "Invisible" layer.
					if (ActorDetector.ActorsInside.Contains(actor)) {

						bool invisible = actor.Visual.layer == LayerMask.NameToLayer("Invisible");

						if (GeometryUtility.TestPlanesAABB(cameraPlanes, actor.HitCollider.bounds) && !invisible) {
							inView = true;
						}

					}
				}

				if (inView) {
					// Events fire only when an actor enters the list, not on every frame it stays
					// visible.
					if (!ActorsInView.Contains(actor)) {
						ActorsInView.Add(actor);

						//camera ooooon.
						if (actor.IsNPC) {
							if (handler != null) {
								handler(this, MonitorEventArgs.NpcSighted(this, actor));
							}
						}

						//ALIEN
						if (actor.Character == Characters.Xeno) {

							Debug.Log(LogText.Gameplay("Player sighted Xeno in camera " + gameObject.name), this);

							//event on alien seen!
							if (handler != null) {
								handler(this, MonitorEventArgs.AlienSighted(this, actor));
							}

							// Starts distortion only when none is already running and the Xeno was
							// not forced into view by XenoInViewIfActive.
							if (_alienSightedTimeStamp < 0 && xenoInView == false) {
								ShowDistortion();
							}

						}
					}

				} else {
					// Mirrors the sighting branch: lost events fire only for actors that were
					// being tracked.
					if (ActorsInView.Contains(actor)) {
						ActorsInView.Remove(actor);
						if (actor.IsNPC) {
							if (handler != null) {
								handler(this, MonitorEventArgs.LostSightOfNPC(this, actor));
							}
						}

						//ALIEN
						if (actor.Character == Characters.Xeno) {
							if (handler != null) {
								handler(this, MonitorEventArgs.LostSightOfAlien(this, actor));
							}
						}
					}
				}
			}

		}

		private void ShowDistortion()
		{

			_alienSightedTimeStamp = Time.time;
			//show distortion/static/whatever.
			if (VHSEffect != null) {
				VHSEffect.Tracking = 0.8f;
				Debug.Log("VHSEffect monitor active");
			}
		}

		private void HideDistortion()
		{
			_alienSightedTimeStamp = -1;
			//hide distortion/static/whatever.
			if (VHSEffect != null) {
				VHSEffect.Tracking = 0.02f;
				Debug.Log("VHSEffect monitor deactive");
			}
		}

		/// <summary>
		/// Registers with MonitorSystem only once it has initialized, but always attaches to
		/// GameViewController so view changes reach HandleEvent.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();

			if (MendelTools.MonitorSystem.Initialized) {
				//RegisterCamera
				MendelTools.MonitorSystem.RegisterCamera(this, true);
			}
			MendelTools.GameViewController.Attach(this);

		}

		protected override void OnDisable()
		{
			base.OnDisable();
			MendelTools.MonitorSystem.DeregisterCamera(this, true);
			MendelTools.GameViewController.Detach(this);
		}

		/// <summary>
		/// Does nothing before Initialize has completed.
		/// </summary>
		public void SetMonitorText(string text)
		{
			if (Initialized == false) {
				return;
			}
			if (RoomText != null) {
				RoomText.text = text;
			} else {
				Debug.LogError(LogText.SystemError("Unable to set monitor text that doesn't exist " + gameObject), this);
			}
		}

		/// <summary>
		/// Turning the camera off sends lost events for every tracked actor and clears the list.
		/// The next update after reactivation then raises fresh sighted events.
		/// </summary>
		public void SetCameraActive(bool value)
		{
			if (Initialized == false) {
				Debug.LogError(LogText.SystemError("MOnitor camera not initialized"), this);
				return;
			}
			if (CameraComponent != null) {
				CameraComponent.gameObject.SetActive(value);
				if (value == false) {
					//Deregister our actors, let other devices register them again if needed.
					for (int i = 0; i < ActorsInView.Count; i++) {
						ActorController actor = ActorsInView[i];
						if (actor.IsNPC) {
							if (handler != null) {
								handler(this, MonitorEventArgs.LostSightOfNPC(this, actor));
							}
						}

						//ALIEN
						if (actor.Character == Characters.Xeno) {
							if (handler != null) {
								handler(this, MonitorEventArgs.LostSightOfAlien(this, actor));
							}
						}
					}
					ActorsInView.Clear();
				}


			} else {
				if (value) {
					Debug.LogError(LogText.SystemError("Unable to activate camera that doesn't exist " + gameObject), this);
				} else {
					Debug.LogError(LogText.SystemError("Unable to disable camera that doesn't exist " + gameObject), this);
				}
			}
		}

		/// <summary>
		/// True only when MonitorSystem currently holds this instance as its selected camera.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return MendelTools.MonitorSystem.SelectedCamera == this;
			}
		}

		public void SelectCamera()
		{
			MendelTools.MonitorSystem.SelectCamera(this);
		}

		/// <summary>
		/// Leaves another camera's selection untouched.
		/// </summary>
		public void DeselectCamera()
		{
			if (IsSelected) {
				MendelTools.MonitorSystem.DeselectCamera();
			}
		}

		/// <summary>
		/// An uninitialized camera is logged but still handled. The selected scale is based on the
		/// current view, for example a map scale of 1 times a SelectedMonitorCameraSize of 1.5
		/// gives 1.5.
		/// </summary>
		public void OnSelected()
		{
			if (Initialized == false) {
				Debug.LogError("Trying to select uninitialized camera");
			}

			if (MendelTools.GameViewController.CurrentViewType == GameViewTypes.MapView) {
				MapVisual.transform.localScale = _defaultMapVisualScale * MendelTools.GlobalGameSettings.SelectedMonitorCameraSize;
			} else {
				MapVisual.transform.localScale = _defaultMonitorVisualScale * MendelTools.GlobalGameSettings.SelectedMonitorCameraSize;
			}
			if (MapViewSprite != null) {
				MapViewSprite.color = MendelTools.GlobalGameSettings.SelectedMonitorCameraColor;
			}
			if (handler != null) {
				handler(this, MonitorEventArgs.MonitorSelectedEvent(this));
			}
		}

		/// <summary>
		/// Always restores the monitor-view scale, whichever view is active. HandleEvent resets the
		/// scale again on the next view change.
		/// </summary>
		public void OnDeselected()
		{
			MapVisual.transform.localScale = _defaultMonitorVisualScale;
			if (MapViewSprite != null) {
				MapViewSprite.color = MendelTools.GlobalGameSettings.DefaultMonitorCameraColor;
			}
			if (handler != null) {
				handler(this, MonitorEventArgs.MonitorDeselectedEvent(this));
			}
		}

		/// <summary>
		/// Disabled cameras ignore taps, so they cannot be selected by touch.
		/// </summary>
		public override void OnTapped(TouchTracker touch)
		{
			if (Disabled) {
				return;
			}

			SelectCamera();
		}

		/// <summary>
		/// Sets Disabled directly, without the recolouring SetDisabled performs. Observers receive
		/// SaveDataApply instead.
		/// </summary>
		public virtual void ApplySavedData(MonitorCameraSaveData data)
		{
			Disabled = data.Disabled;
			if (handler != null) {
				handler(this, MonitorEventArgs.SaveDataApply(this));
			}
		}

		/// <summary>
		/// Returns the disabled state and marker colour to the configured starting value.
		/// </summary>
		public virtual void OnReset()
		{
			if (DisableOnStart) {
				SetDisabled(true);
			} else {
				SetDisabled(false);
			}
		}

		/// <summary>
		/// Compares against every other MonitorCamera in the scene, so each member of a duplicated
		/// pair registers its own issue.
		/// </summary>
		public void AssertVariableDataIsValid()
		{
			MonitorCamera[] monitorCameras = GameObject.FindObjectsOfType<MonitorCamera>();
			for (int i = 0; i < monitorCameras.Length; i++) {
				if (monitorCameras[i] == this) {
					continue;
				}
				if (monitorCameras[i].Index == Index) {
					ValidatorIssue.CreateAndRegisterValidatorIssue("Monitor Cameras with same index found, please make sure there's only one for each index.", this);
				}
			}
		}

		/// <summary>
		/// Only GameViewChange events are handled. Monitor view uses the monitor scales and the
		/// selected colour; map view always uses the plain map scale with the default or disabled
		/// colour.
		/// </summary>
		public void HandleEvent(object sender, GameViewControllerEventArgs args)
		{

			if (Initialized == false) {
				return;
			}

			if (args.Event == GameViewControllerEventArgs.EventType.GameViewChange) {
				if (args.GameViewType == GameViewTypes.MonitorView) {

					if (IsSelected) {
						MapVisual.transform.localScale = _defaultMonitorVisualScale * MendelTools.GlobalGameSettings.SelectedMonitorCameraSize;
						if (MapViewSprite != null) {
							MapViewSprite.color = MendelTools.GlobalGameSettings.SelectedMonitorCameraColor;
						}
					} else {
						MapVisual.transform.localScale = _defaultMonitorVisualScale;

						if (Disabled) {
							if (MapViewSprite != null) {
								MapViewSprite.color = MendelTools.GlobalGameSettings.DisabledMonitorCameraColor;
							}
						} else {
							if (MapViewSprite != null) {
								MapViewSprite.color = MendelTools.GlobalGameSettings.DefaultMonitorCameraColor;
							}
						}
					}

				} else {
					MapVisual.transform.localScale = _defaultMapVisualScale;

					if (Disabled) {
						if (MapViewSprite != null) {
							MapViewSprite.color = MendelTools.GlobalGameSettings.DisabledMonitorCameraColor;
						}
					} else {
						if (MapViewSprite != null) {
							MapViewSprite.color = MendelTools.GlobalGameSettings.DefaultMonitorCameraColor;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends OnAttachedEvent to the new observer alone, not to the observers already attached.
		/// </summary>
		public void Attach(IObserver<MonitorEventArgs> observer)
		{
			handler += observer.HandleEvent;
			observer.HandleEvent(this, MonitorEventArgs.OnAttachedEvent());
		}

		/// <summary>
		/// Removes that observer's HandleEvent from the handler delegate, ending its notifications.
		/// </summary>
		public void Detach(IObserver<MonitorEventArgs> observer)
		{
			handler -= observer.HandleEvent;
		}
	}
}
