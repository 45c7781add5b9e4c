// LEVEL_01's Xeno events: at the start the level sends the Xeno running to a corner of the Storage; the Amanda attack (a cinematic
// the debug command `aa` triggers), after which the Xeno loses interest in Amanda and waits; a running motion tracker sends it to
// hide; a lure (cookie) in the Corridor and a repellent; the Storage's kill zone, where a crew member who walks in dies (an area
// listener per crew member kills all inside it); a critter scurrying about the floor.
using TalvaTix;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddXenoParts(Transform logic)
        {
            GameObject command = Obj("XenoToStorageCorner", logic, 0f, 0f, 0f);
            PlaySessionEventsListener started = command.AddComponent<PlaySessionEventsListener>();
            started.RequireEvent = PlaySessionEventArgs.EventType.SessionStarted;
            started.NotifyTriggerable = Guid(command.AddComponent<Triggerable>());
            CommandAlienAction run = command.AddComponent<CommandAlienAction>();
            run.Command = CommandAlienAction.AlienCommands.RunTo;
            run.TargetWaypoint = Obj("Target", command.transform, 8f, 0f, 38f).AddComponent<Waypoint>();

            GameObject attack = Obj("XenoAttacksAmanda", logic, 0f, 0f, -44f);
            GameObject start = Obj("Play", attack.transform, 0f, 0f, -44f);
            Guid(start.AddComponent<Triggerable>()).OneShot = false;
            CinematicPlayer player = Cinematic(attack, 4f, DirectorWrapMode.None);
            SetPlayableDirectorAction play = start.AddComponent<SetPlayableDirectorAction>();
            play.TargetPlayable = player.TargetPlayable;
            GameObject after = Obj("Aftermath", attack.transform, 0f, 0f, -44f);
            PlayableDirectorEventsListener finished = after.AddComponent<PlayableDirectorEventsListener>();
            finished.RequireEvent = PlayableDirectorEventArgs.EventType.FinishedPlaying;
            finished.Player = player;
            finished.NotifyTriggerable = Guid(after.AddComponent<Triggerable>());
            finished.NotifyTriggerable.OneShot = false;
            after.AddComponent<ForceSetAmandaInterestAction>().setXenoWaitAfterAttack = 10f;

            // While Amanda runs a motion tracker the Xeno lies low: powering one sends it to hide at its nearest reset point,
            // switching one off ends the hiding.
            PlayerEventsListener hide = Obj("XenoHidesFromTrackers", logic, 0f, 0f, 0f).AddComponent<PlayerEventsListener>();
            hide.RequireEvent = PlayerEventArgs.EventType.PoweredMTZ;
            hide.NotifyTriggerable = Repeating(hide.gameObject);
            hide.gameObject.AddComponent<CommandAlienAction>().Command = CommandAlienAction.AlienCommands.Hide;
            PlayerEventsListener stop = Obj("XenoStopsHiding", logic, 0f, 0f, 0f).AddComponent<PlayerEventsListener>();
            stop.RequireEvent = PlayerEventArgs.EventType.UnpoweredMTZ;
            stop.NotifyTriggerable = Repeating(stop.gameObject);
            stop.gameObject.AddComponent<CommandAlienAction>().Command = CommandAlienAction.AlienCommands.StopHiding;

            Obj("XenoCookie_Corridor", logic, 6f, 0f, 8f).tag = XenoCookies.CookieTag;
            Obj("XenoRepellent_Corridor", logic, 10f, 0f, -4f).AddComponent<XenoRepellent>().Radius = 13f;

            ActorDetector killArea = Detector(GameObject.Find("Rooms/Storage/KillZone"), new Vector3(10f, 3f, 10f));
            foreach (ActorController crew in GameObject.Find("/Crew").GetComponentsInChildren<ActorController>())
            {
                GameObject death = Obj("KillZoneDeath_" + crew.name, logic, 0f, 0f, 32f);
                Listener(death, killArea, new[] { crew });
                death.AddComponent<KillAllInsideActorDetectorAction>().KillArea = killArea;
            }

            AddCritter(-6f, -4f);
        }

        // A critter scurrying about the floor (never the ducts), every few seconds to a spot ahead of it.
        static void AddCritter(float x, float z)
        {
            ActorController critter = Actor(null, "Critter", Characters.Unspecified, x, z, 0, false);
            critter.Objectives = new LevelObjective[0];
            critter.NavMeshAgent.areaMask = NavMesh.AllAreas & ~(1 << 5) & ~Alien.ductEntranceAreaMask;
            CritterAI ai = Obj("AI", critter.transform, x, 0f, z).AddComponent<CritterAI>();
            ai.GUID = "LEVEL_01/Critter/CritterAI";
            ai.moveRadius = 4f;
            ai.moveBias = 0.5f;
        }
    }
}
