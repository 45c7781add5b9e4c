// LEVEL_01's power and lockdown parts: a costly motion tracker in the Lab, the doors' animator states and clip events, the
// powered look of Door_Quarters' map marker, and listeners on power, player and lockdown events (one starts a lockdown).
using TalvaTix;
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddMachineParts(Transform logic)
        {
            // The Lab tracker is found under the root Devices object and centred on the Lab at
            // (30, 0). At PowerCost 3 it costs three times the Storage tracker.
            GameObject tracker = Obj("MotionTracker_Lab", GameObject.Find("/Devices").transform, 30f, 0f, 0f);
            tracker.layer = TouchElement;
            Box(tracker, new Vector3(12f, 3f, 12f), true);
            MotionTrackerZone zone = Guid(tracker.AddComponent<MotionTrackerZone>());
            zone.Index = 3;
            zone.PowerCost = 3;

            // All three doors built by Door carry a DoorAnimationControl. Each gets an Open
            // parameter that leads to the Open or Close state, and named events at both ends (0
            // and 1) of each state.
            foreach (DoorAnimationControl door in GameObject.Find("Doors").GetComponentsInChildren<DoorAnimationControl>())
            {
                door.DoorAnimator.AddTransition("Open", true, "Open");
                door.DoorAnimator.AddTransition("Open", false, "Close");
                door.DoorAnimator.AddEvent("Open", 0f, "DoorOpeningEvent");
                door.DoorAnimator.AddEvent("Open", 1f, "DoorOpenEvent");
                door.DoorAnimator.AddEvent("Close", 0f, "DoorClosingEvent");
                door.DoorAnimator.AddEvent("Close", 1f, "DoorClosedEvent");
            }

            // Only Door_Quarters' marker gets powered visuals. Its PoweredDoor is found on the
            // parent door, and the empty arrays keep the other fields non-null.
            GameObject marker = GameObject.Find("Doors/Door_Quarters/MapVisual");
            PoweredVisualizer visualizer = marker.AddComponent<PoweredVisualizer>();
            visualizer.TargetMachine = marker.GetComponentInParent<PoweredDoor>();
            visualizer.SpriteRenderers = new[] { marker.AddComponent<SpriteRenderer>() };
            visualizer.MeshRenderers = new MeshRenderer[0];
            visualizer.Outlines = new QuickOutline[0];

            // Each listener sits on its own named object with its own repeating Triggerable, so
            // their GUIDs stay distinct.
            PoweredMachineEventsListener doorPowered = Obj("DoorPowered", logic, 0f, 0f, 0f).AddComponent<PoweredMachineEventsListener>();
            doorPowered.RequireType = MachineType.Door;
            doorPowered.NotifyTriggerable = Repeating(doorPowered.gameObject);
            PoweredMachineEventsListener powerLost = Obj("PowerLost", logic, 0f, 0f, 0f).AddComponent<PoweredMachineEventsListener>();
            powerLost.RequireEvent = PoweredMachineEventArgs.EventType.SystemLostPower;
            powerLost.NotifyTriggerable = Repeating(powerLost.gameObject);
            PlayerEventsListener player = Obj("PlayerPoweredDoor", logic, 0f, 0f, 0f).AddComponent<PlayerEventsListener>();
            player.RequireEvent = PlayerEventArgs.EventType.PoweredDoor;
            player.NotifyTriggerable = Repeating(player.gameObject);

            LockdownListener started = Obj("LockdownStarted", logic, 0f, 0f, 0f).AddComponent<LockdownListener>();
            started.NotifyTriggerable = Repeating(started.gameObject);
            LockdownListener ended = Obj("LockdownEnded", logic, 0f, 0f, 0f).AddComponent<LockdownListener>();
            ended.RequiredEvent = LockdownEventArgs.EventType.StopLockdown;
            ended.NotifyTriggerable = Repeating(ended.gameObject);

            // Powering the Storage motion tracker seals the station (the level's own lockdown).
            PoweredMachineEventsListener sealStorage = Obj("SealOnStorageTracker", logic, 0f, 0f, 0f).AddComponent<PoweredMachineEventsListener>();
            // The Storage tracker is found by path, so it must already exist when this runs.
            sealStorage.targetMachine = GameObject.Find("Devices/MotionTracker_Storage").GetComponent<MotionTrackerZone>();
            sealStorage.NotifyTriggerable = Repeating(sealStorage.gameObject);
            sealStorage.gameObject.AddComponent<LockDownTriggerable>();
        }

        static Triggerable Repeating(GameObject go)
        {
            Triggerable triggerable = Guid(go.AddComponent<Triggerable>());
            // With OneShot off, the Triggerable fires on every matching event, not just the first.
            triggerable.OneShot = false;
            return triggerable;
        }
    }
}
