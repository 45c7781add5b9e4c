// LEVEL_01's sound as its designers set it: the music state machine (exploration music with the station's ambience, then
// the chase music when the crew reaches the corridor checkpoint, its "Distance" parameter following the Xeno) and the
// alarm one-shot that plays when the intro starts. The music and ambience loop; the alarm lasts 3 s (the banks' timelines).
using FMODUnity;
using TalvaTix;
using TalvaTix.Audio;
using TalvaTix.FSM;
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddMenuParts(Transform logic)
        {
            foreach (string loop in new[] { "event:/Music/Explore", "event:/Ambience/Station", "event:/Music/Chase" })
            {
                RuntimeManager.EventLengths[loop] = float.PositiveInfinity;
            }
            RuntimeManager.EventLengths["event:/SFX/Alarm"] = 3f;
            GameObject music = Obj("LevelMusic", logic, 0f, 0f, 0f);
            music.SetActive(false);
            FiniteStateMachine machine = music.AddComponent<FiniteStateMachine>();

            PlayAudioEventGroupState explore = Obj("Explore", music.transform, 0f, 0f, 0f).AddComponent<PlayAudioEventGroupState>();
            explore.Settings = new AudioStateSettings();
            explore.Group = new[] { Option(explore.transform, "event:/Music/Explore"), Option(explore.transform, "event:/Ambience/Station") };

            PlayAudioEventState chase = Obj("Chase", music.transform, 0f, 0f, 0f).AddComponent<PlayAudioEventState>();
            chase.Settings = new AudioStateSettings();
            chase.AttachedEmitter = Emitter(chase.gameObject, "event:/Music/Chase");
            machine.EntryState = explore;

            AlienChaseDistanceTracker tracker = music.AddComponent<AlienChaseDistanceTracker>();
            tracker.States = new BaseAudioState[] { chase };
            tracker.ParameterID = "Distance";
            music.SetActive(true);

            ChangeFSMStateAction toChase = logic.Find("Checkpoint").gameObject.AddComponent<ChangeFSMStateAction>();
            toChase.StateMachine = machine;
            toChase.TargetState = chase;

            logic.Find("Intro").gameObject.AddComponent<PlayOneShotAudioAction>().AttachedEmitter = Emitter(Obj("Alarm", logic, 0f, 0f, 0f), "event:/SFX/Alarm");
        }

        static StudioEventEmitter Emitter(GameObject go, string path)
        {
            StudioEventEmitter emitter = go.AddComponent<StudioEventEmitter>();
            emitter.Event = path;
            return emitter;
        }

        static AudioEventOption Option(Transform parent, string path)
        {
            GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1), parent, 0f, 0f, 0f);
            AudioEventOption option = go.AddComponent<AudioEventOption>();
            option.AttachedEmitter = Emitter(go, path);
            return option;
        }
    }
}
