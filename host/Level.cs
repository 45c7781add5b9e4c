// LEVEL_01, the one small gameplay level, built the way its designers set it in the editor: Amanda's office (her view, the
// portable monitor, the lockdown button), the map and monitor views, four rooms on one floor (Quarters, Corridor, Lab, Storage)
// with two powered doors, a lockdown door, a motion tracker, two monitor cameras, the route nodes, the crew (Yutani and
// Thorncroft) and the Xeno with their utility AIs, air ducts, three hiding lockers, a kill zone, the objective (both crew in the
// Lab), a checkpoint (both crew in the Corridor) and an intro dialogue registered in the Articy database.
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using Apex.LoadBalancing;
using Apex.UnitySurvivalShooter;
using Articy.Pelvebex;
using Articy.Unity;
using TalvaTix;
using UnityEngine;
using UnityEngine.AI;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// The same id is used by the Dialogue registered below and by the ArticyRef that the
        /// Intro's PlayDialogueAction points at, and this constant is the only thing that keeps the
        /// two equal. Fragment and pin ids sit in steps of 0x10 from here, so a fragment's +1 and
        /// +2 pin ids never reach the next fragment's id.
        /// </summary>
        const ulong IntroDialogueId = 0x4C30310000000010UL;

        /// <summary>
        /// Both layers are looked up by name on every access and never cached. Doors, trackers, the
        /// office button, the portable monitor and camera markers go on this layer; touchable crew
        /// map markers go on the next.
        /// </summary>
        static int TouchElement { get { return LayerMask.NameToLayer("TOUCH_ELEMENT"); } }
        static int TouchNpc { get { return LayerMask.NameToLayer("TOUCH_NPC"); } }

        /// <summary>
        /// The intro dialogue objects go into the Articy database before the scene entry is
        /// registered, so the id the Intro's PlayDialogueAction refers to already has objects
        /// behind it. BuildLevel01 is only passed here as a delegate; it is not called.
        /// </summary>
        static partial void RegisterLevels()
        {
            RegisterIntroDialogue();
            Engine.RegisterScene("LEVEL_01", BuildLevel01);
            // The factory builds the template and switches it off before returning it, so each
            // call yields a new inactive object that holds one XenoKillsHumanInteraction.
            Engine.RegisterPrefab("XenoKillsHumanInteraction_template", () =>
            {
                GameObject go = new GameObject("XenoKillsHumanInteraction_template");
                go.AddComponent<XenoKillsHumanInteraction>();
                go.SetActive(false);
                return go;
            });
        }

        #region Scene

        /// <summary>
        /// The scene is built top down: views, rooms, doors, devices, cameras, route nodes,
        /// objective, crew, Xeno, ducts and lockers, and last the scripted parts, which look
        /// several of these objects up by path. Obj always sets world positions, so a child below
        /// either repeats its parent's coordinates or gives its own absolute place.
        /// </summary>
        static void BuildLevel01()
        {
            // The air duct runs above the rooms (navigation area 5, "airduct").
            NavMesh.Regions.Clear();
            // The region spans x -36 to 10, y 2.5 to 3.5 and z 6 to 38, which holds both duct tops
            // at y 3, at (6, 36) and (-34, 8). Clearing the list first keeps out any regions left
            // from an earlier build.
            NavMesh.Regions.Add((new Bounds(new Vector3(-13f, 3f, 22f), new Vector3(46f, 1f, 32f)), 5));

            // Resources.Load returns null when no LevelInfo asset exists under Levels/LEVEL_01,
            // and CurrentLevel is then left null.
            new GameObject("GameInstance").AddComponent<GameInstance>().CurrentLevel = Resources.Load<LevelInfo>("Levels/LEVEL_01");
            new GameObject("LoadBalancer").AddComponent<LoadBalancerComponent>();
            // This has to run before the monitor cameras are made (see Views). The monitor view it
            // returns gets its target camera only once camera1 exists.
            MonitorGameView monitorView = Views();

            Transform rooms = Obj("Rooms", null, 0f, 0f, 0f).transform;
            // Box raises the collider by half its height, so the 0.2-high floor placed at y -0.1
            // spans y -0.1 to 0.1.
            Box(Obj("Floor", rooms, 0f, -0.1f, 0f), new Vector3(100f, 0.2f, 100f), false);
            // Quarters gets no detector here. The Corridor detector feeds the checkpoint and
            // camera1; the Lab detector feeds the objective and camera2.
            Obj("Quarters", rooms, -30f, 0f, 0f);
            ActorDetector corridor = Detector(Obj("Corridor", rooms, 0f, 0f, 0f), new Vector3(28f, 4f, 10f));
            ActorDetector lab = Detector(Obj("Lab", rooms, 30f, 0f, 0f), new Vector3(14f, 4f, 14f));
            GameObject storage = Obj("Storage", rooms, 0f, 0f, 32f);
            // Storage has no detector. Instead it holds the KillZone trigger, centred on its (0,
            // 32).
            AddKillZone(storage.transform);

            Transform doors = Obj("Doors", null, 0f, 0f, 0f).transform;
            // The two powered doors take machine indices 0 and 1. The Storage tracker below takes
            // 2 and the Lab tracker added with the machine parts takes 3, so none of the shown
            // indices repeats.
            AddPoweredDoor(doors, "Door_Quarters", -15f, 0f, 0);
            AddPoweredDoor(doors, "Door_Lab", 15f, 0f, 1);
            // This is the one door built as a LockdownDoor, sitting between the Corridor at z 0
            // and Storage at z 32. Like the office button, it also carries a LockdownMachine.
            GameObject lockdownDoor = Door(doors, "LockdownDoor_Storage", 0f, 16f, typeof(LockdownDoor));
            lockdownDoor.AddComponent<LockdownMachine>();

            Transform devices = Obj("Devices", null, 0f, 0f, 0f).transform;
            GameObject tracker = Obj("MotionTracker_Storage", devices, 0f, 0f, 32f);
            // The tracker is on the touch layer with a 12 by 12 trigger, so around Storage it
            // covers x -6 to 6 and z 26 to 38.
            tracker.layer = TouchElement;
            Box(tracker, new Vector3(12f, 3f, 12f), true);
            MotionTrackerZone zone = Guid(tracker.AddComponent<MotionTrackerZone>());
            zone.Index = 2;
            zone.PowerCost = 1;

            Transform cameras = Obj("Cameras", null, 0f, 0f, 0f).transform;
            // Camera1 is marked as the default and given to the monitor view as its target.
            // Camera2 is not marked.
            MonitorCamera camera1 = AddMonitorCamera(cameras, "Camera1_Corridor", 1, "Corridor", new Vector3(-6f, 3f, -4f), corridor);
            camera1.DefaultCamera = true;
            monitorView.TargetMonitor = camera1;
            AddMonitorCamera(cameras, "Camera2_Lab", 2, "Lab", new Vector3(24f, 3f, -6f), lab);

            Transform nodes = Obj("NavNodes", null, 0f, 0f, 0f).transform;
            // The six nodes form a star around Node_Corridor. Quarters and Lab each reach it
            // through their door node, and Storage links to it directly.
            NavigableNodeRoot root = nodes.gameObject.AddComponent<NavigableNodeRoot>();
            NavigableNode quarters = Node(root, "Node_Quarters", -30f, 0f);
            NavigableNode quartersDoor = Node(root, "Node_QuartersDoor", -15f, 0f);
            NavigableNode middle = Node(root, "Node_Corridor", 0f, 0f);
            NavigableNode labDoor = Node(root, "Node_LabDoor", 15f, 0f);
            NavigableNode labNode = Node(root, "Node_Lab", 30f, 0f);
            NavigableNode storageNode = Node(root, "Node_Storage", 0f, 30f);
            Link(quarters, quartersDoor);
            Link(quartersDoor, middle);
            Link(middle, labDoor);
            Link(labDoor, labNode);
            Link(middle, storageNode);
            root.Areas = new[] { quarters, quartersDoor, middle, labDoor, labNode, storageNode };

            // The Location is parented to the Lab room object, which is the Lab detector's parent,
            // and placed on the Lab centre at (30, 0).
            MapLocation location = Obj("Location", lab.transform.parent, 30f, 0f, 0f).AddComponent<MapLocation>();
            // The pathway runs from the Lab node back along the chain to Quarters, the reverse of
            // the crew's walk from their start at x -32.
            location.Pathway = new List<NavigableNode> { labNode, labDoor, middle, quartersDoor, quarters };
            // The two placements sit 2 units either side of the Lab centre on z, matching the
            // crew's start offsets of -2 and 2.
            Obj("Place_Yutani", location.transform, 29f, 0f, -2f).AddComponent<NPCPlacement>().Character = Characters.Yutani;
            Obj("Place_Thorncroft", location.transform, 29f, 0f, 2f).AddComponent<NPCPlacement>().Character = Characters.Thorncroft;

            Transform objectives = Obj("Objectives", null, 0f, 0f, 0f).transform;
            // Guid gives this objective LEVEL_01/Objective_ReachLab/LevelObjective.
            LevelObjective objective = Guid(Obj("Objective_ReachLab", objectives, 30f, 0f, 0f).AddComponent<LevelObjective>());
            objective.StartState = LevelObjectiveState.Available;
            objective.Location = location;
            objective.ObjectiveActive = Obj("Marker", objective.transform, 30f, 0f, 0f);

            Transform crew = Obj("Crew", null, 0f, 0f, 0f).transform;
            // Both crew start in Quarters at x -32, 4 units apart on z, and each gets an array
            // holding this one objective.
            ActorController yutani = CrewMember(crew, "Yutani", Characters.Yutani, Skills.Scientists, -32f, -2f, objective);
            ActorController thorncroft = CrewMember(crew, "Thorncroft", Characters.Thorncroft, Skills.Mechanic, -32f, 2f, objective);
            // This one array drives both the Lab completion listener and the Corridor checkpoint
            // listener.
            ActorController[] both = { yutani, thorncroft };

            // The CrewInLab object holds the listener, its Triggerable and the completing action
            // together, as a child of the objective at the Lab centre. The objective keeps the
            // listener as its NPCArea.
            GameObject done = Obj("CrewInLab", objective.transform, 30f, 0f, 0f);
            objective.NPCArea = Listener(done, lab, both);
            SetLevelObjectiveAction complete = done.AddComponent<SetLevelObjectiveAction>();
            complete.TargetObjective = objective;
            complete.SetState = LevelObjectiveState.Completed;

            // The Xeno starts at (0, 34). That is inside the Storage kill zone's trigger, which
            // spans x -5 to 5 and z 27 to 37, and on the same spot as the KillPosition waypoint.
            Xeno(0f, 34f);
            Transform resets = Obj("AlienResetPoints", null, 0f, 0f, 0f).transform;
            resets.gameObject.AddComponent<AlienResetPoints>();
            // The reset points are plain children of AlienResetPoints: one past Storage at z 36
            // and one beside Quarters at (-36, 10).
            Obj("ResetPoint_Storage", resets, 0f, 0f, 36f);
            Obj("ResetPoint_Quarters", resets, -36f, 0f, 10f);

            Transform ducts = Obj("AirDucts", null, 0f, 0f, 0f).transform;
            ducts.gameObject.AddComponent<AirDucts>();
            // The two entrances lie beside Storage and Quarters. Both fall inside the air-duct
            // region set at the start of the build.
            Duct(ducts, "Duct_Storage", 6f, 36f);
            Duct(ducts, "Duct_Quarters", -34f, 8f);

            Transform spots = Obj("HidingSpots", null, 0f, 0f, 0f).transform;
            // There is one locker each for Quarters and the Lab (x -38 and 38 at z 6) and one for
            // the Corridor at (4, -6); Storage has none.
            Locker(spots, "Locker_Quarters", -38f, 6f);
            Locker(spots, "Locker_Lab", 38f, 6f);
            Locker(spots, "Locker_Corridor", 4f, -6f);

            Transform logic = Obj("Logic", null, 0f, 0f, 0f).transform;
            GameObject intro = Obj("Intro", logic, 0f, 0f, 0f);
            // The session-start listener notifies a Triggerable with its own GUID, and the same
            // object holds the PlayDialogueAction that refers to the dialogue by IntroDialogueId.
            PlaySessionEventsListener started = intro.AddComponent<PlaySessionEventsListener>();
            started.RequireEvent = PlaySessionEventArgs.EventType.SessionStarted;
            started.NotifyTriggerable = Guid(intro.AddComponent<Triggerable>());
            intro.AddComponent<PlayDialogueAction>().TargetDialogue = new ArticyRef { id = IntroDialogueId };
            GameObject checkpoint = Obj("Checkpoint", logic, 0f, 0f, 0f);
            // The checkpoint fires once both crew stand in the Corridor detector. Its listener is
            // not kept, because nothing refers to it.
            Listener(checkpoint, corridor, both);
            checkpoint.AddComponent<SaveGameAction>().IsSkipIntroSave = true;

            // Each job's own scripted objects (the Level*.cs files beside this one).
            AddSessionParts(logic);
            // These run last because they find objects from the scene above by path. For example,
            // the machine parts find Devices, Doors and Doors/Door_Quarters/MapVisual; run
            // earlier, those lookups would return null.
            AddMenuParts(logic);
            AddMachineParts(logic);
            AddViewParts(logic);
            AddCrewParts(logic);
            AddXenoParts(logic);
            AddScriptingParts(logic);
            AddStoryParts(logic);
            AddObjectiveParts(logic);
        }

        /// <summary>
        /// A partial void method with no implementing declaration has its calls removed, so each of
        /// these parts may or may not be supplied without changing the calls above.
        /// </summary>
        static partial void AddSessionParts(Transform logic);
        static partial void AddMenuParts(Transform logic);
        static partial void AddMachineParts(Transform logic);
        static partial void AddViewParts(Transform logic);
        static partial void AddCrewParts(Transform logic);
        static partial void AddXenoParts(Transform logic);
        static partial void AddScriptingParts(Transform logic);
        static partial void AddStoryParts(Transform logic);
        static partial void AddObjectiveParts(Transform logic);

        // Amanda's office with her first person view, the portable monitor and the lockdown button; the map and monitor views
        // (before the monitor cameras, which the monitor view turns off when it wakes).
        static MonitorGameView Views()
        {
            // All office objects share z -45. Because Obj sets world positions, the head, camera
            // and head light sit 1.6 up while the body stays on the floor. The office lies outside
            // the map camera's z range of -40 to 40.
            Transform office = Obj("AmandaOffice", null, 0f, 0f, -45f).transform;
            GameObject view = Obj("AmandaView", office, 0f, 0f, -45f);
            Transform body = Obj("Body", view.transform, 0f, 0f, -45f).transform;
            Transform head = Obj("Head", body, 0f, 1.6f, -45f).transform;
            Camera eyes = ViewCamera(Obj("Camera", head, 0f, 1.6f, -45f));
            AmandaGameView amanda = view.AddComponent<AmandaGameView>();
            amanda.Type = GameViewTypes.AmandaView;
            amanda.StartView = true;
            amanda.GameViewCamera = eyes;
            amanda.HeadLight = Obj("HeadLight", head, 0f, 1.6f, -45f);
            amanda.HeadLight.AddComponent<Light>();
            FirstPersonCamera look = view.AddComponent<FirstPersonCamera>();
            look.BodyTransfrom = body;
            look.HeadTransform = head;
            look.RotationLimitsPC = new FirstPersonCamera.RotationLimits();

            // The button and the monitor are solid boxes on the touch layer, 0.4 by 0.4 and 0.6 by
            // 0.4, standing at z -43.8 and -43.9, just over a unit in front of the office origin.
            GameObject button = Obj("LockdownButton", office, 0.6f, 1.4f, -43.8f);
            button.layer = TouchElement;
            Box(button, new Vector3(0.4f, 0.4f, 0.1f), false);
            button.AddComponent<LockdownMachine>();

            GameObject screen = Obj("PortableMonitor", office, -0.5f, 1.3f, -43.9f);
            screen.layer = TouchElement;
            Box(screen, new Vector3(0.6f, 0.4f, 0.1f), false);
            // The screen camera renders into its own 512 by 512 texture with a 16-bit depth buffer
            // instead of the screen. Its VHS and arcade filters sit on this camera.
            Camera screenCamera = Obj("ScreenCamera", screen.transform, -0.5f, 1.3f, -43.9f).AddComponent<Camera>();
            screenCamera.targetTexture = new RenderTexture(512, 512, 16);
            PortableMonitor portable = screen.AddComponent<PortableMonitor>();
            portable.monitorCamera = screenCamera;
            portable.VHSFilter = screenCamera.gameObject.AddComponent<CameraFilterPack_VHS_Tracking>();
            portable.Arcade2Filter = screenCamera.gameObject.AddComponent<CameraFilterPack_TV_ARCADE_2>();

            Transform views = Obj("Views", null, 0f, 0f, 0f).transform;
            GameObject map = Obj("MapView", views, 0f, 0f, 0f);
            // The map camera is raised to y 60 and pitched 90 degrees to look straight down. An
            // orthographic size of 40 is half the view height, so it shows z from -40 to 40:
            // enough for Storage at z 32, but not the office at z -45.
            Camera mapCamera = ViewCamera(Obj("MapCamera", map.transform, 0f, 60f, 0f));
            mapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            mapCamera.orthographic = true;
            mapCamera.orthographicSize = 40f;
            // This second camera copies the map camera's rotation and size, so its texture frames
            // the same area. Of the two, only the map camera is tagged MainCamera and carries the
            // filters.
            Camera render = Obj("MapRenderCamera", map.transform, 0f, 60f, 0f).AddComponent<Camera>();
            render.transform.rotation = mapCamera.transform.rotation;
            render.orthographic = true;
            render.orthographicSize = 40f;
            render.targetTexture = new RenderTexture(512, 512, 16);
            MapGameView mapView = map.AddComponent<MapGameView>();
            mapView.Type = GameViewTypes.MapView;
            mapView.GameViewCamera = mapCamera;
            mapView.MonitorRenderTextureCamera = render;
            mapView.VHSFilter = mapCamera.gameObject.AddComponent<CameraFilterPack_VHS_Tracking>();
            mapView.Arcade2Filter = mapCamera.gameObject.AddComponent<CameraFilterPack_TV_ARCADE_2>();
            mapView.ArtefactFilter = mapCamera.gameObject.AddComponent<CameraFilterPack_TV_Artefact>();

            // No camera is set here; BuildLevel01 sets the TargetMonitor to camera1.
            MonitorGameView monitorView = Obj("MonitorView", views, 0f, 0f, 0f).AddComponent<MonitorGameView>();
            monitorView.Type = GameViewTypes.MonitorView;
            return monitorView;
        }

        #endregion

        #region Pieces

        static GameObject Obj(string name, Transform parent, float x, float y, float z)
        {
            GameObject go = new GameObject(name);
            // SetParent with worldPositionStays false is followed by a world position, so x, y and
            // z are always world coordinates, whatever the parent. That is why callers pass a
            // parent's own coordinates for a child that should sit on it. A null parent keeps the
            // object at the scene root.
            go.transform.SetParent(parent, false);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        // The designer's GUID the register and the save system know the behaviour by.
        static T Guid<T>(T behaviour) where T : ExtendedBehavior
        {
            // The GUID is built from the object name and the static type T. For example, the
            // Storage tracker gets LEVEL_01/MotionTracker_Storage/MotionTrackerZone. Two
            // behaviours of one type on same-named objects would get equal GUIDs, so each listener
            // and Triggerable sits on its own named object.
            behaviour.GUID = "LEVEL_01/" + behaviour.name + "/" + typeof(T).Name;
            return behaviour;
        }

        static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            // The centre is raised by half the height so the box rests on the object's origin. For
            // example, a door's 3-high box spans 0 to 3 above its base.
            box.center = new Vector3(0f, size.y * 0.5f, 0f);
            box.isTrigger = trigger;
            return box;
        }

        // A cinematic as a designer sets it up: a director holding a timeline of that length, and the CinematicPlayer that plays it.
        static CinematicPlayer Cinematic(GameObject go, float seconds, UnityEngine.Playables.DirectorWrapMode wrap)
        {
            UnityEngine.Playables.PlayableDirector director = go.AddComponent<UnityEngine.Playables.PlayableDirector>();
            // With playOnAwake off, the timeline runs only when started, and the wrap mode decides
            // what the director does past the end.
            director.playOnAwake = false;
            director.extrapolationMode = wrap;
            UnityEngine.Timeline.TimelineAsset timeline = ScriptableObject.CreateInstance<UnityEngine.Timeline.TimelineAsset>();
            // fixedDuration gives the otherwise empty timeline its length in seconds.
            timeline.fixedDuration = seconds;
            director.playableAsset = timeline;
            CinematicPlayer player = go.AddComponent<CinematicPlayer>();
            player.TargetPlayable = director;
            return player;
        }

        static Rigidbody Kinematic(GameObject go)
        {
            // Unity raises trigger events only when one of the two colliders has a rigidbody.
            // Kinematic and without gravity, this body keeps its place and physics does not push
            // it.
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            return body;
        }

        static Camera ViewCamera(GameObject go)
        {
            // Amanda's eye camera and the map camera both go through here, so both carry the
            // MainCamera tag.
            go.tag = "MainCamera";
            return go.AddComponent<Camera>();
        }

        // A room's trigger volume that tells which actors are inside.
        static ActorDetector Detector(GameObject room, Vector3 size)
        {
            // The detector is placed at the room's x and z on the floor, since Obj takes world
            // coordinates. Its trigger box and kinematic body let actors entering it raise trigger
            // events.
            GameObject go = Obj("Detector", room.transform, room.transform.position.x, 0f, room.transform.position.z);
            Box(go, size, true);
            Kinematic(go);
            return go.AddComponent<ActorDetector>();
        }

        // Triggers the Triggerable on the same object when all the given (living, available) actors are inside the area.
        static ActorsInsideListener Listener(GameObject go, ActorDetector area, ActorController[] actors)
        {
            ActorsInsideListener listener = go.AddComponent<ActorsInsideListener>();
            listener.ActorDetector = area;
            listener.Actors = actors;
            // Every call adds a Triggerable whose GUID comes from this object's name, so each
            // object should get only one Listener.
            listener.NotifyTriggerable = Guid(go.AddComponent<Triggerable>());
            return listener;
        }

        static void AddKillZone(Transform room)
        {
            // The trigger is 10 by 10 by 3 on the room's x and z. The KillPosition waypoint lies 2
            // units further along z, at (0, 34) for Storage at (0, 32).
            GameObject go = Obj("KillZone", room, room.position.x, 0f, room.position.z);
            Box(go, new Vector3(10f, 3f, 10f), true);
            Kinematic(go);
            go.AddComponent<KillZone>();
            Obj("KillPosition", go.transform, room.position.x, 0f, room.position.z + 2f).AddComponent<Waypoint>();
        }

        // A door with its animator and the obstacle it raises when shut, tappable on the map; its map marker follows it.
        static GameObject Door(Transform parent, string name, float x, float z, System.Type doorType)
        {
            GameObject go = Obj(name, parent, x, 0f, z);
            go.layer = TouchElement;
            // The door's solid 2 by 3 by 4 box is on the touch layer. The Obstacle child is a
            // thinner 0.5 by 3 by 4 box and becomes the door's NavMeshObstacle.
            Box(go, new Vector3(2f, 3f, 4f), false);
            DoorAnimationControl animation = go.AddComponent<DoorAnimationControl>();
            animation.DoorAnimator = go.GetComponent<Animator>();
            GameObject obstacle = Obj("Obstacle", go.transform, x, 0f, z);
            Box(obstacle, new Vector3(0.5f, 3f, 4f), false);
            // doorType is added by type and then cast, so it must be BaseDoor or derive from it;
            // any other type throws InvalidCastException.
            BaseDoor door = (BaseDoor)go.AddComponent(doorType);
            door.DoorAnimator = animation;
            door.NavMeshObstacle = obstacle;
            // The marker sits half a unit up at the door's x and z and gets its own Animator. The
            // machine parts later add a SpriteRenderer to Door_Quarters' marker.
            GameObject marker = Obj("MapVisual", go.transform, x, 0.5f, z);
            DoorMapVisual visual = marker.AddComponent<DoorMapVisual>();
            visual.VisualAnimator = marker.AddComponent<Animator>();
            visual.TargetDoor = door;
            return go;
        }

        static void AddPoweredDoor(Transform parent, string name, float x, float z, int index)
        {
            // The door itself is a plain BaseDoor. The power side is a separate PoweredDoor on the
            // same object, linked to it through GetComponent, and every powered door made here
            // costs 1.
            GameObject go = Door(parent, name, x, z, typeof(BaseDoor));
            PoweredDoor machine = Guid(go.AddComponent<PoweredDoor>());
            machine.Index = index;
            machine.PowerCost = 1;
            machine.Door = go.GetComponent<BaseDoor>();
        }

        // A monitor camera: its camera and room label under the handle, its marker on the map and the room it watches.
        static MonitorCamera AddMonitorCamera(Transform parent, string name, int index, string room, Vector3 at, ActorDetector watched)
        {
            GameObject go = Obj(name, parent, at.x, at.y, at.z);
            GameObject handle = Obj("Handle", go.transform, at.x, at.y, at.z);
            GameObject lens = Obj("Camera", handle.transform, at.x, at.y, at.z);
            // The handle and lens share the given world position. The lens is pitched 20 degrees
            // down and turned 45 degrees, and the label sits half a unit above it.
            lens.transform.rotation = Quaternion.Euler(20f, 45f, 0f);
            Camera camera = lens.AddComponent<Camera>();
            lens.AddComponent<CameraFilterPack_VHS_Tracking>();
            lens.AddComponent<CameraRectPincher>().targetCamera = camera;
            Obj("Label", handle.transform, at.x, at.y + 0.5f, at.z).AddComponent<TextMesh>();
            // The map marker stays at y 0.5 whatever the camera's height. It is on the touch layer
            // with a sphere collider of radius 1.
            GameObject marker = Obj("MapVisual", go.transform, at.x, 0.5f, at.z);
            marker.layer = TouchElement;
            marker.AddComponent<SpriteRenderer>();
            marker.AddComponent<SphereCollider>().radius = 1f;
            MonitorCamera monitor = Guid(go.AddComponent<MonitorCamera>());
            monitor.Index = index;
            monitor.RoomID = room;
            monitor.CameraComponent = camera;
            monitor.CameraHandle = handle;
            monitor.MapVisual = marker;
            monitor.ActorDetector = watched;
            return monitor;
        }

        static NavigableNode Node(NavigableNodeRoot root, string name, float x, float z)
        {
            // Nodes lie on the floor at y 0 as children of the root, and each one keeps a
            // reference back to it.
            NavigableNode node = Obj(name, root.transform, x, 0f, z).AddComponent<NavigableNode>();
            node.Root = root;
            return node;
        }

        static void Link(NavigableNode a, NavigableNode b)
        {
            // Links are added in both directions. Calling Link twice on the same pair lists each
            // node as the other's neighbour twice.
            a.Neighbors.Add(b);
            b.Neighbors.Add(a);
        }

        // A duct entrance: the Xeno climbs between the floor and the duct along its link (area 9, "DuctEntrance").
        static void Duct(Transform parent, string name, float x, float z)
        {
            // The entrance object sits at y 3. The link runs from Bottom on the floor to Top at y
            // 3, inside the air-duct region's band of y 2.5 to 3.5.
            GameObject go = Obj(name, parent, x, 3f, z);
            OffMeshLink link = go.AddComponent<OffMeshLink>();
            link.startTransform = Obj("Bottom", go.transform, x, 0f, z).transform;
            link.endTransform = Obj("Top", go.transform, x, 3f, z).transform;
            // Crew agents clear area 5 and Alien.ductEntranceAreaMask from their area mask.
            link.area = 9;
        }

        // A locker a crew member can hide in.
        static void Locker(Transform parent, string name, float x, float z)
        {
            GameObject go = Obj(name, parent, x, 0f, z);
            ActorMountable mountable = go.AddComponent<ActorMountable>();
            // The entry anchor is 1.5 units in front of the locker on -z, and the fully mounted
            // anchor is the locker's own position. The HideInLocker state is flagged as looping.
            mountable.entryAnchor = Obj("Entry", go.transform, x, 0f, z - 1.5f).transform;
            mountable.fullyMountedAnchor = Obj("Inside", go.transform, x, 0f, z).transform;
            mountable.enterAnimStateName = "HideInLocker";
            mountable.enterAnimStateIsLoopedAnimState = true;
            // The HidingSpot refers to the same mountable.
            go.AddComponent<HidingSpot>().mountable = mountable;
        }

        // An actor's body: what it looks like, its marker on the map and the collider it is hit and detected by.
        static ActorController Actor(Transform parent, string name, Characters character, float x, float z, int collisionLayer, bool touchable)
        {
            GameObject go = Obj(name, parent, x, 0f, z);
            Kinematic(go);
            go.AddComponent<NavMeshAgent>();
            // Each actor gets a kinematic body and a NavMeshAgent, but the Xeno gets no
            // ActorMountingHandler.
            if (character != Characters.Xeno) go.AddComponent<ActorMountingHandler>();
            ActorController actor = Guid(go.AddComponent<ActorController>());
            actor.Character = character;
            actor.Visual = Obj("Visual", go.transform, x, 0f, z);
            // The visual goes on the MonitorView layer, and the Xeno's model is later built under
            // it.
            actor.Visual.layer = LayerMask.NameToLayer("MonitorView");
            actor.MapVisual = Obj("MapVisual", go.transform, x, 0f, z);
            // Only touchable actors (the crew here) get a tappable map marker: a sphere of radius
            // 1.5 on the NPC touch layer.
            if (touchable)
            {
                actor.MapVisual.layer = TouchNpc;
                actor.MapVisual.AddComponent<SphereCollider>().radius = 1.5f;
            }
            actor.Collision = Obj("Collision", go.transform, x, 0f, z);
            actor.Collision.layer = collisionLayer;
            // The collision box is 0.6 by 1.8 by 0.6 and reaches from the floor to 1.8 up. It is
            // on the NPC layer for crew and the Alien layer for the Xeno.
            Box(actor.Collision, new Vector3(0.6f, 1.8f, 0.6f), false);
            return actor;
        }

        static ActorController CrewMember(Transform parent, string name, Characters character, Skills skill, float x, float z, LevelObjective objective)
        {
            ActorController actor = Actor(parent, name, character, x, z, LayerMask.NameToLayer("NPC"), true);
            actor.Skill = skill;
            actor.Objectives = new[] { objective };
            actor.Collision.AddComponent<HitCollider>();
            // Crew move at speed 2, twice the Xeno's 1.
            actor.NavMeshAgent.speed = 2f;
            // NavMesh.AllAreas has every bit set. Clearing bit 5 (value 32) keeps crew out of the
            // air-duct area, and the second mask clears the Xeno's duct-entrance areas as well.
            actor.NavMeshAgent.areaMask = NavMesh.AllAreas & ~(1 << 5) & ~Alien.ductEntranceAreaMask;
            GameObject ai = Obj("AI", actor.transform, x, 0f, z);
            ai.AddComponent<NPC>();
            // The crew AI lives on a child AI object beside the NPC component, and each crew
            // member gets a fresh CrewAI instance. Crew and Xeno add their AIs with the same 0.25
            // value.
            ai.AddComponent<UtilityAIComponent>().AddClient(CrewAI(), 0.25f);
            return actor;
        }

        static void Xeno(float x, float z)
        {
            ActorController actor = Actor(null, "Xenomorph", Characters.Xeno, x, z, LayerMask.NameToLayer("Alien"), false);
            // The Xeno gets an empty array rather than null.
            actor.Objectives = new LevelObjective[0];
            actor.NavMeshAgent.speed = 1f;
            GameObject model = Obj("Model", actor.Visual.transform, x, 0f, z);
            model.AddComponent<Animator>();
            // The Animator, the animation root and the duct climber share the Model object under
            // the visual, and the climber and root refer to each other.
            ActorAnimation_root animation = model.AddComponent<ActorAnimation_root>();
            animation.movementToggledMode = ActorMovementDriverMode.JustNavMeshAgent;
            animation.ductClimber = model.AddComponent<AirDuctAnimatedClimber>();
            animation.ductClimber.actoranim_root = animation;
            GameObject ai = Obj("AI", actor.transform, x, 0f, z);
            Alien alien = ai.AddComponent<Alien>();
            ai.AddComponent<UtilityAIComponent>().AddClient(XenoAI(), 0.25f);
            // The auto-starter's allen field is pointed at the Alien on this same AI object.
            ai.AddComponent<XenoKillInteractionAutoStarter>().allen = alien;
        }

        #endregion

        #region AIs

        // The crew: play dead in a kill, hide when told or threatened, follow a drawn route, else walk the objective's pathway.
        static IUtilityAI CrewAI()
        {
            UtilityAI ai = new UtilityAI("CrewAI");
            // The follow action scores positions mostly by closeness to the drawn path. The 0.001
            // factor keeps closeness to self a small term beside that.
            MoveToBestPosition follow = new MoveToBestPosition();
            follow.scorers.Add(new ProximityToPath());
            follow.scorers.Add(new PositionProximityToSelf { factor = 0.001f });
            // In the scan-only branch, HasTask alone gives 10, below the threshold of 15; with
            // CannotSeePath's 5 it reaches 15. The last branch, on HasTask's 10, scans and moves
            // along the path.
            ai.rootSelector
                .Add(new CompositeAction(), new IsPartOfXenoKill { score = 100f })
                .Add(new RunAndHide(), new HideCommandActive { score = 60f })
                .Add(new RunAndHide(), new HasAlien { score = 50f }, new ShouldStayHiding { score = 50f }, new NpcHearsAlien())
                .Add(new MoveToNavArea(), new HasCustomTask { score = 20f })
                .Add(new Qualifier(new ScanForPath(), new HasTask { score = 10f }, new CannotSeePath { score = 5f }) { threshold = 15f })
                .Add(new CompositeAction(new ScanForPath(), new ScanForPositions(), follow), new HasTask { score = 10f });
            return ai;
        }

        // The Xeno: hide or hold when told, wait out a kill, hunt a crew member it sees, go where the level commands, to a lure or a
        // noise, jolt when stuck, roam when idle (on the floor for a while, then travelling the ducts; away from a repellent near it),
        // and keep looking around.
        static IUtilityAI XenoAI()
        {
            UtilityAI ai = new UtilityAI("XenoAI");
            // Both scanners observe only the NPC layer, given as a bitmask. A layer n becomes 1 <<
            // n; for example, layer 8 gives 256. The same scan instance is reused by the hunt
            // branch, the roam branch and the default.
            ScanForNPC scan = new ScanForNPC { observationsLayer = 1 << LayerMask.NameToLayer("NPC") };
            ScanForGameOver close = new ScanForGameOver { observationsLayer = 1 << LayerMask.NameToLayer("NPC") };
            AlienMoveToBestPosition roam = new AlienMoveToBestPosition();
            roam.scorers.Add(new AlienRoaming { preferredDistance = 6f, desireBonus = 1f });
            roam.scorers.Add(new AlienTraveling { preferredDistance = 20f, desireBonus = 1f });
            roam.scorers.Add(new AlienAirductEntranceSeeking());
            roam.scorers.Add(new AlienProximityToSelf());
            // AlienHibernating is the one qualifier here left without a score.
            ai.rootSelector
                .Add(new AlienGoToHibernateLocation(), new AlienHibernating())
                .Add(new DoingXenoKillProxy(), new IsPartOfXenoKill { score = 100f })
                .Add(new DoingXenoKillProxy(), new AlienHasKilled { score = 90f })
                .Add(new CompositeAction(scan, new AttackNPC(), close), new HasNPC { score = 50f })
                .Add(new AlienGoToHibernateLocation(), new AlienMoveCommanded { score = 45f })
                .Add(new AlienGoToCookie(), new AlienWantsCookie { score = 42f })
                .Add(new AlienInvestigateNoise(), new AlienHearsNoise { score = 40f })
                .Add(new AlienJolt(), new AlienSlackDetect { score = 30f })
                .Add(new CompositeAction(scan, new AlienScanForPositions(), roam), new AlienIsNotMoving { score = 10f });
            // When no qualifier wins, the default runs scan with a score of 1, so the Xeno keeps
            // scanning for crew.
            ai.rootSelector.defaultQualifier = new DefaultQualifier(scan, 1f);
            return ai;
        }

        #endregion

        #region Dialogue

        // The intro: Amanda calls the crew to the Lab, Yutani answers; the last fragment, with no way on, ends it (the DialogPlayer's
        // [END] convention). The exported articy:draft objects.
        static void RegisterIntroDialogue()
        {
            // These ids are fixed values, and each must be unique in the database.
            Entity amanda = new Entity { Id = 0x4C30310000000001UL, TechnicalName = "Chr_Amanda", DisplayName = "Amanda" };
            Entity yutani = new Entity { Id = 0x4C30310000000002UL, TechnicalName = "Chr_Yutani", DisplayName = "Yutani" };
            Dialogue dialogue = new Dialogue { Id = IntroDialogueId, TechnicalName = "Dlg_Level01_Intro", DisplayName = "Level 01 intro" };
            DialogueFragment first = Fragment(0x4C30310000000020UL, "DFr_Level01_Intro_01", amanda, "Yutani, Thorncroft, get to the Lab. Something is moving in the ducts.");
            DialogueFragment second = Fragment(0x4C30310000000030UL, "DFr_Level01_Intro_02", yutani, "On our way. Keep those doors open for us.");
            DialogueFragment end = Fragment(0x4C30310000000040UL, "DFr_Level01_Intro_End", null, "[END]");
            // The dialogue's own pins follow the same +1 and +2 pattern as Fragment, counted from
            // IntroDialogueId.
            dialogue.InputPins = new List<InputPin> { Pin<InputPin>(0x4C30310000000011UL, "Dlg_Level01_Intro_In") };
            dialogue.OutputPins = new List<OutputPin> { Pin<OutputPin>(0x4C30310000000012UL, "Dlg_Level01_Intro_Out") };
            // The chain runs from the dialogue's input pin to the first fragment's input, then
            // from each fragment's output to the next one's input. The end fragment's output and
            // the dialogue's output pin get no connection.
            dialogue.InputPins[0].Connections.Add(new OutgoingConnection(first, first.InputPins[0]));
            first.OutputPins[0].Connections.Add(new OutgoingConnection(second, second.InputPins[0]));
            second.OutputPins[0].Connections.Add(new OutgoingConnection(end, end.InputPins[0]));
            // Fourteen objects are registered: the two entities, the dialogue and its two pins,
            // then three per fragment.
            List<ArticyObject> all = new List<ArticyObject> { amanda, yutani, dialogue, dialogue.InputPins[0], dialogue.OutputPins[0] };
            foreach (DialogueFragment fragment in new[] { first, second, end })
            {
                dialogue.Children.Add(fragment);
                all.AddRange(new ArticyObject[] { fragment, fragment.InputPins[0], fragment.OutputPins[0] });
            }
            all.ForEach(ArticyDatabase.Register);
        }

        static DialogueFragment Fragment(ulong id, string technicalName, Entity speaker, string text)
        {
            DialogueFragment fragment = new DialogueFragment { Id = id, TechnicalName = technicalName, Speaker = speaker, Text = text };
            // Pin ids are the fragment id plus 1 and plus 2. For example, the first fragment's id
            // ending 20 gives pins ending 21 and 22, still below the next fragment's id ending 30.
            fragment.InputPins = new List<InputPin> { Pin<InputPin>(id + 1, technicalName + "_In") };
            fragment.OutputPins = new List<OutputPin> { Pin<OutputPin>(id + 2, technicalName + "_Out") };
            return fragment;
        }

        static T Pin<T>(ulong id, string technicalName) where T : ArticyObject, new()
        {
            // The new() constraint requires a parameterless constructor. Only Id and TechnicalName
            // are set.
            return new T { Id = id, TechnicalName = technicalName };
        }

        #endregion
    }
}
