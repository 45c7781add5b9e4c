// The level's story parts (designer data): voice-over lengths, two branching dialogues read by the game-state variables (the pumps,
// played from the console; the gas, queued behind the intro after a SetGameStateAction vents it), Amanda's barks, a crew report a
// minute before nightfall (one dialogue of a group, then a checkpoint), a debug button and a cinematic.
using System.Collections.Generic;
using System.Reflection;
using Articy.Pelvebex;
using Articy.Unity;
using TalvaTix;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddStoryParts(Transform logic)
        {
            // The voice-over events hold each line for two seconds.
            FMODUnity.RuntimeManager.EventLengths["event:/Events/Dialogue_Events/NPC_Master_Dialogue_Event"] = 2f;
            FMODUnity.RuntimeManager.EventLengths["event:/Events/Dialogue_Events/PC_Master_Dialogue_Event"] = 2f;

            Entity amanda = ArticyDatabase.GetObject<Entity>(0x4C30310000000001UL);
            Entity yutani = ArticyDatabase.GetObject<Entity>(0x4C30310000000002UL);
            Entity thorncroft = new Entity { Id = 0x4C30310000000003UL, TechnicalName = "Chr_Thorncroft", DisplayName = "Thorncroft" };
            ArticyDatabase.Register(thorncroft);
            // GENERAL.L4PUMPS1: the first time the pumps are off and Thorncroft starts them (the instruction sets it), then they run.
            StoryDialogue(0x4C30310000000100UL, "Dlg_Story_Pumps", amanda, "Thorncroft, check the pumps.",
                thorncroft, "The pumps are off. Starting them now.", -594449967, -1151914421,
                thorncroft, "The pumps are already running.", -582444194);
            // GENERAL.L7GAS1, set by the level event below before the dialogue reads it.
            ulong gas = StoryDialogue(0x4C30310000000200UL, "Dlg_Story_Gas", amanda, "Yutani, what about the gas?",
                yutani, "The gas is vented, the air is clean.", -137307072, 0,
                yutani, "The gas is still in the vents.", -142848198);
            ulong bark = StoryDialogue(0x4C30310000000300UL, "Dlg_Story_Bark_Time", amanda, "Nightfall is coming. Move, people!", null, null, 0, 0, null, null, 0);
            ulong hide = StoryDialogue(0x4C30310000000400UL, "Dlg_Story_Bark_Hide", amanda, "Hide, now!", null, null, 0, 0, null, null, 0);

            GameObject vent = Obj("GasVented", logic, 0f, 0f, 0f);
            PlaySessionEventsListener started = vent.AddComponent<PlaySessionEventsListener>();
            started.RequireEvent = PlaySessionEventArgs.EventType.SessionStarted;
            started.NotifyTriggerable = Guid(vent.AddComponent<Triggerable>());
            SetGameStateAction state = vent.AddComponent<SetGameStateAction>();
            state.GameState = new ArticyGameState { GameStatePath = "GENERAL.L7GAS1", State = new AdaptiveValue { boolValue = true } };
            vent.AddComponent<PlayDialogueAction>().TargetDialogue = new ArticyRef { id = gas };

            // Unity deserializes the references left empty in the inspector as empty ArticyRefs.
            AmandaBarksModule barks = GameObject.Find("AmandaOffice/AmandaView").AddComponent<AmandaBarksModule>();
            foreach (FieldInfo field in typeof(AmandaBarksModule).GetFields())
            {
                if (field.FieldType == typeof(ArticyRef))
                {
                    field.SetValue(barks, new ArticyRef());
                }
            }
            barks.Remaining2m = new ArticyRef { id = bark };
            barks.Remaining1m = new ArticyRef { id = bark };
            barks.Remaining30s = new ArticyRef { id = bark };
            barks.Remaining15s = new ArticyRef { id = bark };
            barks.HideCommand = new ArticyRef { id = hide };

            // A testers' debug button: lowers the rendering resolution.
            Button button = Btn(logic, "DebugResLowButton", "RES LOW", null);
            DrarenixGenericDebugButton debug = button.gameObject.AddComponent<DrarenixGenericDebugButton>();
            debug.thisFunc = DrarenixGenericDebugFunctionality.SetResLow;
            button.onClick.AddListener(debug.OnPress);

            // The testers' free first person view (`console fpsview`).
            Engine.RegisterPrefab("Debug/DebugFirstPerson", () =>
            {
                GameObject go = new GameObject("DebugFirstPerson");
                DebugFPSGameView fps = go.AddComponent<DebugFPSGameView>();
                fps.Type = GameViewTypes.DebugFPSView;
                fps.GameViewCamera = new GameObject("Camera").AddComponent<Camera>();
                fps.GameViewCamera.transform.SetParent(go.transform);
                return go;
            });

            // A minute before nightfall the first living crew member of the list reports (one dialogue of the group), then a checkpoint saves.
            GameObject report = Obj("CrewReport", logic, 0f, 0f, 0f);
            NightFallEventsListener minute = report.AddComponent<NightFallEventsListener>();
            minute.RequireEvent = NightFallEventArgs.EventType.Remaining1m;
            minute.NotifyTriggerable = Guid(report.AddComponent<Triggerable>());
            PlayDialogueFromGroupAction group = report.AddComponent<PlayDialogueFromGroupAction>();
            group.Prioritize = new[] { Characters.Thorncroft, Characters.Yutani };
            group.BeginDialogues = new PlayDialogueFromGroupAction.BeginingDialogues();
            foreach (FieldInfo field in typeof(PlayDialogueFromGroupAction.BeginingDialogues).GetFields())
            {
                field.SetValue(group.BeginDialogues, new ArticyRef());
            }
            group.BeginDialogues.ThornCroftMany = new ArticyRef { id = StoryDialogue(0x4C30310000000600UL, "Dlg_Story_Report_Thorncroft", thorncroft,
                "One minute left. We are holding the corridor.", null, null, 0, 0, null, null, 0) };
            group.BeginDialogues.YutaniMany = new ArticyRef { id = StoryDialogue(0x4C30310000000700UL, "Dlg_Story_Report_Yutani", yutani,
                "One minute left. I'm still moving.", null, null, 0, 0, null, null, 0) };
            report.AddComponent<SaveGameAction>().IsSkipIntroSave = true;

            AddCinematic(logic, StoryDialogue(0x4C30310000000500UL, "Dlg_Story_AfterCinematic", amanda, "What was that on the camera?", null, null, 0, 0, null, null, 0));
        }

        // Fifteen seconds before nightfall a four second cinematic plays in the locked cinematic view (a tap on its skip button ends
        // it early); a dialogue queued meanwhile waits; when it finishes Amanda's view comes back.
        static void AddCinematic(Transform logic, ulong dialogue)
        {
            GameObject go = Obj("Cinematic", logic, 0f, 3f, 0f);
            CinematicPlayer player = Cinematic(go, 4f, DirectorWrapMode.Hold);
            CinematicGameView view = go.AddComponent<CinematicGameView>();
            view.CinematicPlayer = player;
            view.SetViewOnEnable = false;
            view.Type = GameViewTypes.Cinematic;
            view.GameViewCamera = ViewCamera(Obj("Camera", go.transform, 0f, 3f, 0f));
            view.GameViewCamera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            Btn(go.transform, "SkipButton", "SKIP", player.Skip);

            GameObject start = Obj("CinematicStart", logic, 0f, 0f, 0f);
            NightFallEventsListener warning = start.AddComponent<NightFallEventsListener>();
            warning.RequireEvent = NightFallEventArgs.EventType.Remaining15s;
            warning.NotifyTriggerable = Guid(start.AddComponent<Triggerable>());
            start.AddComponent<PauseAutoplayDialogs>().SetPaused = true;
            start.AddComponent<PlayDialogueAction>().TargetDialogue = new ArticyRef { id = dialogue };
            start.AddComponent<SetGameViewAction>().TargetView = view;
            start.AddComponent<SetGameViewLocked>().SetLocked = true;
            SetPlayableDirectorAction play = start.AddComponent<SetPlayableDirectorAction>();
            play.TargetPlayable = player.TargetPlayable;
            play.Command = SetPlayableDirectorAction.PlayableCommands.Play;

            GameObject end = Obj("CinematicEnd", logic, 0f, 0f, 0f);
            PlayableDirectorEventsListener finished = end.AddComponent<PlayableDirectorEventsListener>();
            finished.Player = player;
            finished.RequireEvent = PlayableDirectorEventArgs.EventType.FinishedPlaying;
            finished.NotifyTriggerable = Guid(end.AddComponent<Triggerable>());
            end.AddComponent<SetGameViewLocked>().SetLocked = false;
            end.AddComponent<SetGameViewAction>().TargetView = GameObject.Find("AmandaOffice/AmandaView").GetComponent<GameView>();
            end.AddComponent<PauseAutoplayDialogs>().SetPaused = false;
        }

        // A dialogue: a first line, then (when given) two lines behind the conditions ifHash and elseHash (the first may run an
        // instruction), then the [END] fragment.
        static ulong StoryDialogue(ulong id, string name, Entity speaker, string text, Entity ifSpeaker, string ifText, int ifHash,
            int instructionHash, Entity elseSpeaker, string elseText, int elseHash)
        {
            Dialogue dialogue = new Dialogue { Id = id, TechnicalName = name, DisplayName = name };
            dialogue.InputPins = new List<InputPin> { Pin<InputPin>(id + 1, name + "_In") };
            dialogue.OutputPins = new List<OutputPin> { Pin<OutputPin>(id + 2, name + "_Out") };
            DialogueFragment first = Fragment(id + 0x10, name + "_01", speaker, text);
            DialogueFragment end = Fragment(id + 0x40, name + "_End", null, "[END]");
            dialogue.InputPins[0].Connections.Add(new OutgoingConnection(first, first.InputPins[0]));
            List<DialogueFragment> fragments = new List<DialogueFragment> { first, end };
            if (ifText == null)
            {
                first.OutputPins[0].Connections.Add(new OutgoingConnection(end, end.InputPins[0]));
            }
            else
            {
                DialogueFragment yes = Fragment(id + 0x20, name + "_If", ifSpeaker, ifText);
                DialogueFragment no = Fragment(id + 0x30, name + "_Else", elseSpeaker, elseText);
                yes.InputPins[0].Text = new ArticyScriptCondition(ifHash, "if");
                no.InputPins[0].Text = new ArticyScriptCondition(elseHash, "else");
                yes.OutputPins[0].Text = new ArticyScriptInstruction(instructionHash, "instruction");
                foreach (DialogueFragment line in new[] { yes, no })
                {
                    first.OutputPins[0].Connections.Add(new OutgoingConnection(line, line.InputPins[0]));
                    line.OutputPins[0].Connections.Add(new OutgoingConnection(end, end.InputPins[0]));
                    fragments.Add(line);
                }
            }
            ArticyDatabase.Register(dialogue);
            ArticyDatabase.Register(dialogue.InputPins[0]);
            ArticyDatabase.Register(dialogue.OutputPins[0]);
            foreach (DialogueFragment fragment in fragments)
            {
                dialogue.Children.Add(fragment);
                ArticyDatabase.Register(fragment);
                ArticyDatabase.Register(fragment.InputPins[0]);
                ArticyDatabase.Register(fragment.OutputPins[0]);
            }
            return id;
        }
    }
}
