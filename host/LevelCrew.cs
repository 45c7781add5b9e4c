// LEVEL_01's parts for the crew's AI: the rooms' walls and the doors' obstacles carved out of the NavMesh (so shut doors stop the
// crew and walls hide the lockers from the Xeno), the designer GUIDs of the actors' AIs (the AI debug view lists them by it) and the
// crew's level logic: Thorncroft, told to stop, is taken out of the player's hands and sent into the Storage (where the Xeno is) while
// Yutani loses his hide command and is highlighted; a listener hears the crew's hearts race and calm down.
using TalvaTix;
using UnityEngine;
using UnityEngine.AI;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Runs once while LEVEL_01's scene is built. Walls and door obstacles carve the NavMesh,
        /// then every AIController present at that moment gets its GUID.
        /// </summary>
        static partial void AddCrewParts(Transform logic)
        {
            Transform walls = Obj("Walls", GameObject.Find("Rooms").transform, 0f, 0f, 0f).transform;
            // A zero length makes a wall along the other axis. Example: { -28.5, 12, 27, 0 } spans
            // x -42 to -15 at z 12.
            float[,] plan =
            {
                // x, z, length along x, length along z: Quarters, Corridor, Lab, the hallway and Storage, with the door gaps.
                { -28.5f, 12f, 27f, 0f }, { -28.5f, -12f, 27f, 0f }, { -42f, 0f, 0f, 24f }, { -15f, -7f, 0f, 10f }, { -15f, 7f, 0f, 10f },
                { -8f, 8f, 14f, 0f }, { 8f, 8f, 14f, 0f }, { 0f, -8f, 30f, 0f },
                { 15f, -7f, 0f, 10f }, { 15f, 7f, 0f, 10f }, { 28.5f, 12f, 27f, 0f }, { 28.5f, -12f, 27f, 0f }, { 42f, 0f, 0f, 24f },
                { -1f, 12f, 0f, 8f }, { 1f, 12f, 0f, 8f },
                { -6.5f, 16f, 11f, 0f }, { 6.5f, 16f, 11f, 0f }, { 0f, 42f, 24f, 0f }, { -12f, 29f, 0f, 26f }, { 12f, 29f, 0f, 26f },
            };
            for (int i = 0; i < plan.GetLength(0); i++)
            {
                // The 0.4 added to both lengths gives zero-length sides a 0.4 thickness and makes
                // ends overlap by 0.2, so corners close. Example: the first row becomes a 27.4 x 3
                // x 0.4 box.
                Carve(Obj("Wall" + i, walls, plan[i, 0], 0f, plan[i, 1]), new Vector3(plan[i, 2] + 0.4f, 3f, plan[i, 3] + 0.4f));
            }
            foreach (BaseDoor door in Object.FindObjectsOfType<BaseDoor>())
            {
                // The obstacle takes its size from a BoxCollider on the same object, so a door
                // without one throws here.
                Carve(door.NavMeshObstacle, door.NavMeshObstacle.GetComponent<BoxCollider>().size);
            }
            foreach (AIController ai in Object.FindObjectsOfType<AIController>())
            {
                // Form: LEVEL_01/<parent name>/<type name>. Each AI needs a parent, and the result
                // must be unique, since ActorDebugGUI builds a dictionary keyed by it and throws
                // on a duplicate.
                ai.GUID = "LEVEL_01/" + ai.transform.parent.name + "/" + ai.GetType().Name;
            }

            ActorController yutani = GameObject.Find("Crew/Yutani").GetComponent<ActorController>();
            ActorController thorncroft = GameObject.Find("Crew/Thorncroft").GetComponent<ActorController>();
            GameObject stopped = Obj("ThorncroftStopped", logic, 0f, 0f, 0f);
            NPCEventsListener listener = stopped.AddComponent<NPCEventsListener>();
            listener.RequireEvent = NPCEventArgs.EventType.StoppedMoving;
            listener.TargetActor = thorncroft;
            // The listener notifies the Triggerable on this same object, which also holds the
            // actions added below.
            listener.NotifyTriggerable = Guid(stopped.AddComponent<Triggerable>());
            SetActorAvailabilityAction unavailable = stopped.AddComponent<SetActorAvailabilityAction>();
            unavailable.targetActor = thorncroft;
            unavailable.Available = false;
            SetActorPositionAction move = stopped.AddComponent<SetActorPositionAction>();
            move.TargetActor = thorncroft;
            move.TargetPosition = Obj("Place_Storage", stopped.transform, 8f, 0f, 22f).AddComponent<Waypoint>();
            SetActorCommandAction commands = stopped.AddComponent<SetActorCommandAction>();
            commands.TargetActor = yutani;
            commands.Hide = false;
            SetActorHighlightAction highlight = stopped.AddComponent<SetActorHighlightAction>();
            highlight.TargetActor = yutani;
            highlight.Highlight = true;
            CommandNPCToHideAction hide = stopped.AddComponent<CommandNPCToHideAction>();
            hide.TargetActor = yutani;
            hide.HidingSpot = GameObject.Find("HidingSpots/Locker_Lab").GetComponent<HidingSpot>();
            stopped.AddComponent<SetNPCHidingAction>().TargetActor = yutani;

            GameObject hearts = Obj("CrewHeartRates", logic, 0f, 0f, 0f);
            NPCHeartRateListener heartRates = hearts.AddComponent<NPCHeartRateListener>();
            heartRates.NotifyOnRaised = Guid(Obj("CrewHeartsRacing", hearts.transform, 0f, 0f, 0f).AddComponent<Triggerable>());
            heartRates.NotifyOnLowered = Guid(Obj("CrewHeartsCalm", hearts.transform, 0f, 0f, 0f).AddComponent<Triggerable>());
            // Not one-shot, so both fire every time the crew's hearts race or calm, not only the
            // first time.
            heartRates.NotifyOnRaised.OneShot = false;
            heartRates.NotifyOnLowered.OneShot = false;
        }

        /// <summary>
        /// Adds a carving box whose bottom sits at the object's origin. The centre is raised by
        /// half the height, so a 3-high wall spans y 0 to 3.
        /// </summary>
        static void Carve(GameObject go, Vector3 size)
        {
            NavMeshObstacle obstacle = go.AddComponent<NavMeshObstacle>();
            obstacle.size = size;
            obstacle.center = new Vector3(0f, size.y * 0.5f, 0f);
            obstacle.carving = true;
        }
    }
}
