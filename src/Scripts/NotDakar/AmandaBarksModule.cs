using System;
namespace TalvaTix
{
    using Articy.Pelvebex;
    using Articy.Unity;
    using Articy.Unity.Interfaces;
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using PMobile.MultiTouch;
    using Articy.Unity.Utils;

    public class AmandaBarksModule : ExtendedBehavior, IObserver<NightFallEventArgs>, IObserver<ActorEventArgs>, IObserver<NPCEventArgs>
    {
        [Header("Reactions")] 
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef Yielp;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef HatchClosed;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef Scream;
        
        [Header("Time warning")]
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef Remaining5m;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef Remaining2m;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef Remaining1m;
        [ArticyTypeConstraint(typeof(Dialogue))]
        public ArticyRef  Remaining30s;
        [ArticyTypeConstraint(typeof(Dialogue))]
        public ArticyRef  Remaining15s;
        
        [Header("Actor selected")]
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef SaitoSelected;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef ThorncroftSelected;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef YutaniSelected;
        [ArticyTypeConstraint(typeof(Dialogue))]
        public ArticyRef  StudwickSelected;
        
        [Header("Commands")]
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef GoCommand;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef RunCommand;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef StopCommand;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef HideCommand;
        [ArticyTypeConstraint(typeof (Dialogue))]
        public ArticyRef UnhideCommand;
        [ArticyTypeConstraint(typeof 	(Dialogue))]
        public ArticyRef  SlowdownCommand;
        [ArticyTypeConstraint(typeof(Dialogue))]
        public ArticyRef  GiveDirections;
        
        public override void Initialize()
        {
#if UNITY_EDITOR
            if (MendelTools == null) Debug.LogError("Make sure mendeltools instance exist and is in Memory"+this);
#endif
            base.Initialize();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.NightFallSystem.Attach(this);
            MendelTools.ActorTracker.Attach((IObserver<ActorEventArgs>) this);
            MendelTools.ActorTracker.Attach((IObserver<NPCEventArgs>) this);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.NightFallSystem.Detach(this);
            MendelTools.ActorTracker.Detach((IObserver<ActorEventArgs>) this);
            MendelTools.ActorTracker.Detach((IObserver<NPCEventArgs>) this);
        }
        private void PlayWarningDialog(Dialogue dialogue)
        {
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Next);
                data.IsWarning = true;
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing warning dialog reference"));
            }
        }
        private void PlayActorSelected(Dialogue dialogue)
        {
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing ActorSelected dialog reference"));
            }
        }
        
        public void PlayGoCommand()
        {
            Dialogue dialogue = GetDialog(GoCommand);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing GoCommand dialog reference"));
            }
        }

        public void PlayStopCommand()
        {
            Dialogue dialogue = GetDialog(StopCommand);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing StopCommand dialog reference"));
            }
        }
        
        public void PlayHideCommand()
        {
            Dialogue dialogue = GetDialog(HideCommand);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing HideCommand dialog reference"));
            }
        }
        
        public void PlayUnhideCommand()
        {
            Dialogue dialogue = GetDialog(UnhideCommand);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing UnhideCommand dialog reference"));
            }
        }
        
        public void PlayRunCommand()
        {
            Dialogue dialogue = GetDialog(RunCommand);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing RunCommand dialog reference"));
            }
        }
        
        public void PlaySlowdownCommand()
        {
            Dialogue dialogue = GetDialog(SlowdownCommand);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing SlowCommand dialog reference"));
            }
        }
        
        public void PlayDirectionsCommand()
        {
            Dialogue dialogue = GetDialog(GiveDirections);
            if (dialogue != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialogue, DialogPlayMode.Ignore);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("missing SlowCommand dialog reference"));
            }
        }

        Dialogue GetDialog(ArticyRef dialogueRef)
        {
            if(!dialogueRef.HasReference)
            {
                Debug.Log("Missing reference to given dialogue", this);
                return null;
            }
            Dialogue dialog = dialogueRef.GetObject<Dialogue>();
            if(dialog != null)
            {
                return dialog;  
            }
            else
            {
                Debug.LogError(LogText.DialogError("Missing dialogue, dialogueRef getobject resulted in null"));  
            }   
            return null; 
        }

        public void PlayDialog(ArticyRef dialogueRef)
        {
            if(!dialogueRef.HasReference)
            {
                Debug.Log("Missing reference to given dialogue -> WarningDialog", this);
                return;
            }
            Dialogue dialog = dialogueRef.GetObject<Dialogue>();
            if(dialog != null)
            {
                DialoguePlayData data = new DialoguePlayData(dialog, DialogPlayMode.Queue);
                MendelTools.DialogPlayer.PlayDialog(data);
            }
            else
            {
                Debug.LogError(LogText.DialogError("Missing dialogue, dialogueRef getobject resulted in null"));  
            }
        }

        public void HandleEvent(object sender, ActorEventArgs args)
        {
            if (args.Event == ActorEventArgs.EventType.ActorSelected)
            {
                var controller = args.ActorController;
                if (controller != null)
                {
                    bool test = controller.HideCommandAvailable || controller.HurryCommandAvailable ||
                                controller.DrawInstructionsAvailable || controller.StopGoCommandAvailable;
                    if (!test) return;
                }

                switch (args.Character)
                {
                    case Characters.Yutani:
                        PlayActorSelected(GetDialog(YutaniSelected));
                        break;
                    case Characters.Thorncroft:
                        PlayActorSelected(GetDialog(ThorncroftSelected));
                        break;
                    case Characters.Studwick:
                        PlayActorSelected(GetDialog(StudwickSelected));
                        break;
                    case Characters.Saito:
                        PlayActorSelected(GetDialog(SaitoSelected));
                        break;
                    default:
                        break;
                }
            }
            if (args.Event == ActorEventArgs.EventType.EndPathDraw && args.ActorController.AIController.Instructions.Count>0)
            {
                PlayDirectionsCommand();
            }
        }
        public void HandleEvent(object sender, NightFallEventArgs args)
        {
            switch (args.Event)
            {
                case NightFallEventArgs.EventType.Remaining5m:
                    break;
                case NightFallEventArgs.EventType.Remaining2m:
                    RemoveOtherWarningsDialogsFromQueue();
                    PlayWarningDialog(GetDialog(Remaining2m));
                    break;
                case NightFallEventArgs.EventType.Remaining1m:
                    RemoveOtherWarningsDialogsFromQueue();
                    PlayWarningDialog(GetDialog(Remaining1m));
                    break;
                case NightFallEventArgs.EventType.Remaining30s:
                    RemoveOtherWarningsDialogsFromQueue();
                    PlayWarningDialog(GetDialog(Remaining30s));
                    break;
                case NightFallEventArgs.EventType.Remaining15s:
                    RemoveOtherWarningsDialogsFromQueue();
                    PlayWarningDialog(GetDialog(Remaining15s));
                    break;
                

                default:
                    break;
            }
        }

        void RemoveOtherWarningsDialogsFromQueue()
        {
            for (int i = MendelTools.DialogPlayer.Queue.Count-1; i >= 0; i--)
            {
                DialoguePlayData data = MendelTools.DialogPlayer.Queue[i];
                if (data.IsWarning)
                {
                    MendelTools.DialogPlayer.Queue.Remove(data);
                }
            }
        }
                
        public void HandleEvent(object sender, NPCEventArgs args)
        {
            if (args.Event == NPCEventArgs.EventType.ReceivedCommand)
            {
                switch (args.NpcCommand)
                {
                    case NPCCommand.HurryUp:
                        PlayRunCommand();
                        break;
                    case NPCCommand.Hide:
                        PlayHideCommand();
                        break;
                    case NPCCommand.ComeOut:
                        PlayUnhideCommand();
                        break;
                    case NPCCommand.Sneak:
                        PlaySlowdownCommand();
                        break;
                    case NPCCommand.Stop:
                        PlayStopCommand();
                        break;
                    case NPCCommand.Go:
                        PlayGoCommand();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
