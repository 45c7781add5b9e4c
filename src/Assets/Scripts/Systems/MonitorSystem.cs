/*
 * Keeps the scene's monitor cameras in a list sorted by Index, tracks which one is selected and
 * runs its per-frame update while the monitor view is shown. Cameras are registered one at a time
 * or found in the scene, and the system attaches as each camera's observer. Their events come into
 * HandleEvent and are passed on to this system's own observers, and a MonitorSelected event leads
 * to SelectCamera. SelectCamera switches to the monitor view if needed, deactivates every other
 * camera, activates the chosen one and announces MonitorChanged. Selection, deselection and Update
 * all read the shared SelectedCamera.
 */
using System.Collections.Generic;

using UnityEngine;

namespace TalvaTix
{
    public class MonitorSystem : ExtendedBehavior, ISubject<MonitorEventArgs>,
        IObserver<MonitorEventArgs>,
        ISubject<CollectionEventArgs<MonitorCamera>>

    {
        #region Event Handling

        /// <summary>
        /// Observers of monitor events, fed both by events passed on from cameras and by
        /// MonitorChanged from SelectCamera.
        /// </summary>
        System.EventHandler<MonitorEventArgs> handler;
        System.EventHandler<CollectionEventArgs<MonitorCamera>> collectionHandler;
        #endregion

        private List<MonitorCamera> _monitorCameras = new List<MonitorCamera>();

        public MonitorSystem()
        {
        }

        /// <summary>
        /// SelectedCamera is cleared before OnDeselected is called, so anything reached from that
        /// call already sees no selection.
        /// </summary>
        public void DeselectCamera()
        {
            if (SelectedCamera != null)
            {
                MonitorCamera tempSelectedCamera = SelectedCamera;
                SelectedCamera = null;
                tempSelectedCamera.OnDeselected(); // deselect
            }

        }

        /// <summary>
        /// Looks the camera up by its Index, not by list position; if several cameras share the
        /// index, the last match wins. With no match it falls back to the first non-null camera in
        /// the list, which after sorting has the lowest Index. Both the miss and the fallback are
        /// logged.
        /// </summary>
        public void SelectCamera(int index)
        {
            MonitorCamera newCamera = null;
            for (int i = 0; i < MonitorCameras.Count; i++)
            {
                MonitorCamera camera = MonitorCameras[i];
                if (camera.Index == index)
                {
                    newCamera = camera;
                }
            }
            if (newCamera != null)
            {
                SelectCamera(newCamera);
            }
            else
            {
                Debug.LogError(LogText.SystemError("Could not find MonitorCamera with index " + index), this);
                for (int i = 0; i < MonitorCameras.Count; i++)
                {
                    if (MonitorCameras[i] != null)
                    {
                        newCamera = MonitorCameras[i];
                        break;
                    }
                }
                // Uses UnityEngine.Object's bool conversion, so a destroyed camera also counts as
                // not found.
                if (newCamera)
                {
                    Debug.LogError("Selecting first found Monitor Camera => " + newCamera.name, this);
                    SelectCamera(newCamera);
                }
                else
                {
                    Debug.LogError(LogText.SystemError("No selectable monitor camera found!"), this);
                }

            }
        }

        /// <summary>
        /// Does nothing while the game view is locked or when given null, and logs either case. The
        /// other cameras are deactivated before the chosen one is activated, so among the
        /// registered cameras only the chosen one is left active. The activeInHierarchy check
        /// afterwards only logs when something else kept its object inactive.
        /// </summary>
        public void SelectCamera(MonitorCamera cameraToSelect)
        {
            if (MendelTools.GameViewController.LockView)
            {
                Debug.LogError(LogText.SystemError("Could not select camera, gameviewcontroller is locked"), this);
                return;
            }
            if (cameraToSelect == null)
            {
                Debug.LogError(LogText.SystemError("cameraToSelect, Parameter was null"), this);
                return;
            }

            if (MendelTools.GameViewController.CurrentViewType != GameViewTypes.MonitorView)
            {
                MendelTools.GameViewController.FindAndSetMonitorView();
            }

            // Selecting the camera that is already selected skips deselection, so it does not get
            // OnDeselected before OnSelected.
            if (SelectedCamera != null && SelectedCamera != cameraToSelect)
            {
                DeselectCamera();
            }

            Debug.Log(LogText.Gameplay("Selecting " + cameraToSelect.name + " monitor camera."));
            DeactivateMonitorCameras(cameraToSelect);
            SelectedCamera = cameraToSelect;
            SelectedCamera.SetCameraActive(true);
            SelectedCamera.OnSelected();
            if (!SelectedCamera.CameraComponent.gameObject.activeInHierarchy)
            {
                Debug.LogError(LogText.SystemError("Something prevented activation of MonitorCamera CameraComponent!"), this);
            }

            // Observers hear MonitorChanged only after the camera has been activated and told it
            // was selected.
            if (handler != null)
            {
                handler(this, MonitorEventArgs.MonitorChanged(cameraToSelect));
            }

            if (TalvaTix.Utilities.MendelDebug.autoTGROOn)
            {
                TalvaTix.Utilities.MendelDebug.ToggleOnlyClosestGraphicsRootOn();
            }
        }
        /// <summary>
        /// Rebuilds the list from the scene. Each camera is registered without a notice and then
        /// initialized, and observers get a single CollectionChanged. Exceptions are logged, not
        /// thrown.
        /// </summary>
        public void FindAndInitializeMonitorCameras()
        {
            try
            {
                MonitorCameras.Clear();
                MonitorCamera[] monitors = FindObjectsOfType<MonitorCamera>();

                for (int i = 0; i < monitors.Length; i++)
                {
                    RegisterCamera(monitors[i], false);
                }
                for (int i = 0; i < MonitorCameras.Count; i++)
                {
                    InitializeIfNotInitialized(MonitorCameras[i]);
                }

                if (collectionHandler != null)
                {
                    collectionHandler(this, CollectionEventArgs<MonitorCamera>.CollectionChanged(MonitorCameras.ToArray()));
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " FindAndInitializeLevelObjectives resulted in an error: " + e.Message));
            }
        }

        // Update is called once per frame
        public void Update()
        {
            // Outside an in-progress session no camera is updated, even if one is selected.
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }

            if (MendelTools.GameViewController.CurrentViewType == GameViewTypes.MonitorView && SelectedCamera != null)
            {
                SelectedCamera.MonitorCameraUpdate();
            }
        }

        /// <summary>
        /// Null entries are skipped; with the default null argument, every camera is deactivated.
        /// </summary>
        public void DeactivateMonitorCameras(MonitorCamera otherThan = null)
        {
            for (int i = 0; i < MonitorCameras.Count; i++)
            {
                if (MonitorCameras[i] != null)
                {
                    if (MonitorCameras[i] == otherThan)
                    {
                        continue;
                    }
                    MonitorCameras[i].SetCameraActive(false);
                }
            }
        }

        /// <summary>
        /// With no selection, the first camera that is not Disabled is taken, which has the lowest
        /// Index because the list is sorted. This sets SelectedCamera directly and only activates
        /// it: there is no OnSelected call and no MonitorChanged event.
        /// </summary>
        public void ShowSelectedMonitorCamera()
        {
            if (SelectedCamera == null)
            {
                for (int i = 0; i < MonitorCameras.Count; i++)
                {
                    if (MonitorCameras[i].Disabled) continue;
                    SelectedCamera = MonitorCameras[i];
                    break;
                }
            }
            if (SelectedCamera != null)
            {
                SelectedCamera.SetCameraActive(true);
            }
            else
            {
                Debug.LogError(LogText.SystemError(GetType().Name + "No monitor cameras found in scene!"), this);
            }
        }

        /// <summary>
        /// Sorting after each add keeps MonitorCameras in ascending Index order, which the
        /// fallbacks in SelectCamera(int) and ShowSelectedMonitorCamera depend on. A camera already
        /// in the list is ignored.
        /// </summary>
        public void RegisterCamera(MonitorCamera newCamera, bool notify = true)
        {
            if (!MonitorCameras.Contains(newCamera))
            {
                MonitorCameras.Add(newCamera);
                newCamera.Attach(this);
                MonitorCameras.Sort(SortByIndex);
                if (collectionHandler != null && notify)
                {
                    collectionHandler(this, CollectionEventArgs<MonitorCamera>.ItemAdded(newCamera, MonitorCameras.ToArray()));
                    collectionHandler(this, CollectionEventArgs<MonitorCamera>.CollectionChanged(MonitorCameras.ToArray()));
                }
            }
        }

        /// <summary>
        /// If the camera is the current selection, its DeselectCamera runs while it is still
        /// attached to this system, before it is detached and removed.
        /// </summary>
        public void DeregisterCamera(MonitorCamera targetCamera, bool notify = true)
        {
            if (MonitorCameras.Contains(targetCamera))
            {
                if (SelectedCamera == targetCamera)
                {
                    targetCamera.DeselectCamera();
                }
                targetCamera.Detach(this);
                MonitorCameras.Remove(targetCamera);

                if (collectionHandler != null && notify)
                {
                    collectionHandler(this, CollectionEventArgs<MonitorCamera>.ItemRemoved(targetCamera, MonitorCameras.ToArray()));
                    collectionHandler(this, CollectionEventArgs<MonitorCamera>.CollectionChanged(MonitorCameras.ToArray()));
                }
            }
        }

        /// <summary>
        /// Sorts ascending by Index: for indices 3 and 1, CompareTo returns a positive number, so
        /// the camera with index 1 comes first.
        /// </summary>
        public int SortByIndex(MonitorCamera monitor1, MonitorCamera monitor2)
        {
            return monitor1.Index.CompareTo(monitor2.Index);
        }

        public List<MonitorCamera> MonitorCameras
        {
            get { return _monitorCameras; }
        }

        public MonitorCamera SelectedCamera { get; private set; }

        #region Event Handling Functions

        /// <summary>
        /// The new observer is sent OnAttach right away.
        /// </summary>
        public void Attach(IObserver<MonitorEventArgs> observer)
        {
            handler += observer.HandleEvent;
            observer.HandleEvent(this, MonitorEventArgs.OnAttachedEvent());
        }

        public void Detach(IObserver<MonitorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        /// <summary>
        /// Removing before adding keeps one subscription per observer; the observer then gets the
        /// current camera array.
        /// </summary>
        public void Attach(IObserver<CollectionEventArgs<MonitorCamera>> observer)
        {
            collectionHandler -= observer.HandleEvent;
            collectionHandler += observer.HandleEvent;
            observer.HandleEvent(this, CollectionEventArgs<MonitorCamera>.Attached(MonitorCameras.ToArray()));
        }

        public void Detach(IObserver<CollectionEventArgs<MonitorCamera>> observer)
        {
            collectionHandler -= observer.HandleEvent;
        }

        /// <summary>
        /// Every camera event except OnAttach is passed on before any selection change. For
        /// MonitorSelected, observers therefore hear the selection event before the MonitorChanged
        /// that SelectCamera sends.
        /// </summary>
        public void HandleEvent(object sender, MonitorEventArgs args)
        {
            if (args.Event != MonitorEventArgs.EventType.OnAttach)
            {
                if (handler != null)
                {
                    handler(this, args);
                }
            }

            if (args.Event == MonitorEventArgs.EventType.MonitorSelected)
            {
                if (SelectedCamera != args.MonitorCamera)
                {
                    SelectCamera(args.MonitorCamera);
                }
            }
        }

        #endregion
    }
}
