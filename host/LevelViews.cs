// LEVEL_01's scripted view and monitor camera events: looking at the Lab camera brings the Xeno into the Lab in front of it
// (the room's detector and the camera's view see it); once sighted it leaves the Lab again after a while, and losing sight of
// it disables the Lab camera, highlights the Corridor camera and switches to the map.
// Coming back to Amanda's view turns her look to her portable monitor, shakes her camera, highlights the map view, hides the
// surveillance HUD and locks the view.
using TalvaTix;
using TalvaTix.UI;
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddViewParts(Transform logic)
        {
            MonitorCamera corridorCamera = GameObject.Find("Cameras/Camera1_Corridor").GetComponent<MonitorCamera>();
            MonitorCamera labCamera = GameObject.Find("Cameras/Camera2_Lab").GetComponent<MonitorCamera>();
            // The Lab camera's map marker sits just outside the Lab motion tracker's zone (LevelMachines.cs), which would take its taps.
            labCamera.MapVisual.transform.position = new Vector3(23f, 0.5f, -7f);

            // The Xeno comes into the Lab in the camera's view and, once sighted, leaves the Lab after a while.
            GameObject enters = MonitorListener(logic, "XenoEntersLab", labCamera, MonitorEventArgs.EventType.MonitorSelected);
            XenoTo(enters, "InLabView", 31f, 1f);

            GameObject leaves = Obj("XenoLeavesLab", logic, 0f, 0f, 0f);
            DelayTimer timer = Guid(leaves.AddComponent<DelayTimer>());
            timer.Delay = 2f;
            timer.NotifyTriggerable = Guid(leaves.AddComponent<Triggerable>());
            XenoTo(leaves, "OutOfLab", 0f, 36f);

            GameObject sighted = MonitorListener(logic, "XenoSightedInLab", labCamera, MonitorEventArgs.EventType.SightedAlien);
            SetDelayTimerAction start = sighted.AddComponent<SetDelayTimerAction>();
            start.DelayedTrigger = timer;
            start.SetTimer = SetDelayTimerAction.TimerStates.Started;

            GameObject lost = MonitorListener(logic, "XenoLostInLab", labCamera, MonitorEventArgs.EventType.LostSightOfAlien);
            SetMonitorCameraDisabledAction disable = lost.AddComponent<SetMonitorCameraDisabledAction>();
            disable.TargetMonitor = labCamera;
            disable.Disabled = true;
            SetMonitorCameraHighlightAction highlight = lost.AddComponent<SetMonitorCameraHighlightAction>();
            highlight.TargetCamera = corridorCamera;
            highlight.Highlight = true;
            MapGameView mapView = GameObject.Find("Views/MapView").GetComponent<MapGameView>();
            lost.AddComponent<SetGameViewAction>().TargetView = mapView;

            MonitorListener(logic, "LabCameraDisabled", labCamera, MonitorEventArgs.EventType.MonitorDisabled);
            MonitorListener(logic, "CorridorCameraHighlighted", corridorCamera, MonitorEventArgs.EventType.HighlightChanged);

            GameObject back = Obj("BackInAmandaView", logic, 0f, 0f, 0f);
            GameViewEventListener entered = back.AddComponent<GameViewEventListener>();
            entered.RequireEvent = GameViewControllerEventArgs.EventType.EnteredGameView;
            entered.RequireView = GameViewTypes.AmandaView;
            entered.NotifyTriggerable = Guid(back.AddComponent<Triggerable>());
            back.AddComponent<SetAmandaLookAtTargetAction>().LookTarget = GameObject.Find("AmandaOffice/PortableMonitor").transform;
            ScreenShaker shaker = GameObject.Find("AmandaOffice/AmandaView/Body/Head/Camera").AddComponent<ScreenShaker>();
            back.AddComponent<UnityEventAction>().Calls.AddListener(() => shaker.Shake = true);
            SetGameViewStateAction state = back.AddComponent<SetGameViewStateAction>();
            state.TargetView = mapView;
            state.TargetState = GameViewState.Highlight;
            SetMenuViewDisabledAction hud = back.AddComponent<SetMenuViewDisabledAction>();
            hud.TargetMenu = MendelTools.UIManager.SurveilanceMenu;
            hud.Disabled = true;
            back.AddComponent<SetGameViewLocked>().SetLocked = true;
        }

        static void XenoTo(GameObject go, string place, float x, float z)
        {
            SetActorPositionAction move = go.AddComponent<SetActorPositionAction>();
            move.TargetActor = GameObject.Find("Xenomorph").GetComponent<ActorController>();
            move.TargetPosition = Obj(place, go.transform, x, 0f, z).AddComponent<Waypoint>();
        }

        static GameObject MonitorListener(Transform logic, string name, MonitorCamera camera, MonitorEventArgs.EventType required)
        {
            GameObject go = Obj(name, logic, 0f, 0f, 0f);
            MonitorEventsListener listener = go.AddComponent<MonitorEventsListener>();
            listener.TargetCamera = camera;
            listener.RequireEvent = required;
            listener.NotifyTriggerable = Guid(go.AddComponent<Triggerable>());
            return go;
        }
    }
}
