// LEVEL_01's Xeno events: at the start the level sends the Xeno running to a corner of the Storage; the Amanda attack (a cinematic
// the debug command `aa` triggers), after which the Xeno loses interest in Amanda and waits; a lure (cookie) in the Corridor and a
// repellent; the Storage's kill zone, where a crew member who walks in dies (an area listener per crew member kills all inside it).
using TalvaTix;
using UnityEngine;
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

            Obj("XenoCookie_Corridor", logic, 6f, 0f, 8f).tag = XenoCookies.CookieTag;
            Obj("XenoRepellent_Corridor", logic, 10f, 0f, -4f).AddComponent<XenoRepellent>().Radius = 6f;

            ActorDetector killArea = Detector(GameObject.Find("Rooms/Storage/KillZone"), new Vector3(10f, 3f, 10f));
            foreach (ActorController crew in GameObject.Find("/Crew").GetComponentsInChildren<ActorController>())
            {
                GameObject death = Obj("KillZoneDeath_" + crew.name, logic, 0f, 0f, 32f);
                Listener(death, killArea, new[] { crew });
                death.AddComponent<KillAllInsideActorDetectorAction>().KillArea = killArea;
            }
        }
    }
}
