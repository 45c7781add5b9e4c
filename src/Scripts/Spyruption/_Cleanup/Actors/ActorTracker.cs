/*
 * Keeps the scene's registry of ActorController objects, tracks the selected actor and the alien,
 * and relays actor, NPC and heart-rate events to its own observers. The tracker observes every
 * registered actor and, for NPC actors, their NPC AI controller, then forwards each event except
 * Attach notices to whoever attached to it. When an actor dies or is revived, it writes that
 * character's dead flag and death level into Articy global variables and recomputes the shared
 * GENERAL flags from all four characters. FindAndInitializeActors fills the list from the scene,
 * and SyncActorDeadStateAndGameState pushes the saved dead state back onto the actors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace TalvaTix
{

    public class ActorTracker : ExtendedBehavior,
        IObserver<ActorEventArgs>,
        ISubject<ActorEventArgs>,
        ISubject<CollectionEventArgs<ActorController>>,
        ISubject<NPCEventArgs>, IObserver<NPCEventArgs>,
        ISubject<HeartRateEventArgs>,IObserver<HeartRateEventArgs>
    {
        /// <summary>
        /// One delegate per event type, so each Attach and Detach overload changes only the
        /// observers of its own event type.
        /// </summary>
        EventHandler<ActorEventArgs> handler;
        EventHandler<HeartRateEventArgs> hrhandler;
        EventHandler<NPCEventArgs> npcHandler;
        EventHandler<CollectionEventArgs<ActorController>> collectionHandler;

        List<ActorController> _actors = new List<ActorController>();
        /// <summary>
        /// The live list, not a copy, so adding to it directly skips the observer wiring that
        /// RegisterActor does.
        /// </summary>
        public List<ActorController> Actors { get { return _actors; } } //whe are actors. and the ones on the right are npcs
        public ActorController SelectedActor { get; private set; } //this is essentially our agentController, we dude can walk and stuff

        public AlienResetPoints AlienResetPoints { get; private set; }
        public ActorController Alien { get; private set; }

        /// <summary>
        /// Builds a new array on each read that holds only the actors with IsNPC set, in
        /// registration order.
        /// </summary>
        public ActorController[] NPCs
        {
            get
            {
                List<ActorController> actors = new List<ActorController>();
                for (int i = 0; i < Actors.Count; i++)
                {
                    if (Actors[i].IsNPC) 
                    {
                        actors.Add(Actors[i]);
                    }
                }

                return actors.ToArray();
            }
        }

        /// <summary>
        /// Counts NPC actors that are both IsAlive and Available, reading the list of the tracker
        /// held by MendelTools.ActorTracker.
        /// </summary>
        public int AliveActorsCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < MendelTools.ActorTracker.Actors.Count; i++)
                {
                    ActorController a = MendelTools.ActorTracker.Actors[i];
                    if (a.IsNPC)
                    {
                        if (a.IsAlive && a.Available)
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }

        public override void Initialize()
        {
            // Mark this object as initialized.
            Initialized = true;
        }
        /// <summary>
        /// Duplicates are ignored through Contains, so registering twice neither attaches twice nor
        /// raises events again; notify false suppresses only the collection events.
        /// </summary>
        public void RegisterActor(ActorController actor, bool notify = true)
        {
            if (!Actors.Contains(actor))
            {
                Actors.Add(actor);
                actor.Attach(this);
                if (actor.Character == Characters.Xeno)
                {
                    // When more than one registered actor has the Xeno character, the last one
                    // registered is kept.
                    Alien = actor;
                }

                //this is extremely hacky. but maybe I just dont have the brain power to solve it otherwise            
                if (actor.IsNPC)
                {
                    NPC npc = actor.AIController as NPC;
                    if (npc != null)
                    {
                        // The casts choose the Attach overload, since the tracker implements
                        // several IObserver interfaces and the call would otherwise be ambiguous.
                        npc.Attach((IObserver<NPCEventArgs>)this);
                        npc.Attach((IObserver<HeartRateEventArgs>)this);
                    }
                }

                if (collectionHandler != null && notify)
                {
                    // ItemAdded comes first, then CollectionChanged, and each event gets its own
                    // snapshot array of the list after the add.
                    collectionHandler(this, CollectionEventArgs<ActorController>.ItemAdded(actor, Actors.ToArray()));
                    collectionHandler(this, CollectionEventArgs<ActorController>.CollectionChanged(Actors.ToArray()));
                }
            }
        }
        public void DeregisterActor(ActorController actor, bool notify = true)
        {
            if (Actors.Contains(actor))
            {
                // If the actor reports itself as selected, the selection is cleared before
                // removal, so OnActorDeselected still runs on a registered actor.
                if (actor.IsSelected)
                {
                    DeselectActor();
                }

                Actors.Remove(actor);
                actor.Detach(this);

                    //this is extremely hacky. but maybe I just dont have the brain power to solve it otherwise            

                if (actor.IsNPC)
                {
                    NPC npc = actor.AIController as NPC;
                    if (npc != null)
                    {
                        npc.Detach((IObserver<NPCEventArgs>)this);
                        npc.Detach((IObserver<HeartRateEventArgs>)this);

                    }
                }

                if (collectionHandler != null && notify)
                {
                    collectionHandler(this, CollectionEventArgs<ActorController>.ItemRemoved(actor, Actors.ToArray()));
                    collectionHandler(this, CollectionEventArgs<ActorController>.CollectionChanged(Actors.ToArray()));
                }
            }
        }

        /// <summary>
        /// Returns the first match in registration order, and returns null after logging an error
        /// when no actor has that character.
        /// </summary>
        public ActorController GetActorBasedOnCharacter(Characters character)
        {
            for (int i = 0; i < Actors.Count; i++)
            {
                if(Actors[i].Character == character)
                {
                    return Actors[i];
                }
            }

            Debug.LogError("No actor with " + character + " registered");
            return null;
        }

        /// <summary>
        /// The previous actor gets OnActorDeselected before the new one gets OnActorSelected;
        /// passing null just clears the selection.
        /// </summary>
        public void SelectActor(ActorController actor)
        {
            if (SelectedActor != null)
            {
                DeselectActor();
            }
            SelectedActor = actor;
            if (SelectedActor != null)
            {
                SelectedActor.OnActorSelected();
            }
        }

        public void DeselectActor()
        {
            ActorController actor = SelectedActor;
            // The property is cleared before the callback runs, so code inside OnActorDeselected
            // sees no selected actor.
            SelectedActor = null;
            if (actor != null)
            {
                actor.OnActorDeselected();
            }
        }

        public void FindAndInitializeActors()
        {
            try
            {
                // Registration runs with notify off, and Initialize is called only after every
                // actor is in the list, so initializers can look up other actors; one
                // CollectionChanged then reports the whole set.
                Actors.Clear();
                ActorController[] actors = GameObject.FindObjectsOfType<ActorController>();
                for (int i = 0; i < actors.Length; i++)
                {
                    RegisterActor(actors[i], false);                    
                }

                for (int i = 0; i < Actors.Count; i++)
                {
                    Actors[i].Initialize();
                }

                if(collectionHandler != null)
                {
                    collectionHandler(this, CollectionEventArgs<ActorController>.CollectionChanged(Actors.ToArray()));
                }
            }
            catch (Exception e)
            {
                // Any exception stops the rest of the pass and is only logged, so the list can be
                // left partly filled.
                Debug.LogError(LogText.SystemError(GetType().Name + "FindAndInitializeLevelObjectives resulted in an error: " + e.Message));
            }
        }

        public void FindAlienResetPoints()
        {
            AlienResetPoints = null;
            // Stays null when the scene has no AlienResetPoints.
            AlienResetPoints = FindObjectOfType<AlienResetPoints>();
        }

        public void SyncActorDeadStateAndGameState()
        {
            try
            {
                // When the Articy check reports failure, nothing is read or written and no
                // collection event is raised.
                if (MendelTools.DialogPlayer.CheckArticyFailure())
                {
                    return;
                }

               LevelInfo li = MendelTools.SaveSystem.CurrentLevel;
                // Level index 1 is used when no current level is set in the save system.
                int currentLevelIndex = 1;
                if (li != null)
                {
                    currentLevelIndex = MendelTools.GlobalGameSettings.LevelFlow.GetLevelIndexByName(li.name);
                }

                int alive = 0;
                for (int i = 0; i < Actors.Count; i++)
                {
                    if (Actors[i].IsNPC)
                    {
                        // Dead or alive comes from the dialog data, not from the actor, so the
                        // saved game state overrides whatever the actor held.
                        bool isAlive = !MendelTools.DialogPlayer.IsCharacterDead(Actors[i].Character);
                        if (isAlive)
                        {
                            Actors[i].SetAlive(isAlive);
                            alive++;
                        }
                        else
                        {
                            Actors[i].SetAlive(isAlive);

                            int levelOfDeath = MendelTools.DialogPlayer.WhereCharacterDied(Actors[i].Character);
                            // For example, a character that died on level 2 while the current
                            // level index is 3 gets DiedOnAnotherLevel true; a death on level 3
                            // gives false.
                            if (levelOfDeath == currentLevelIndex)
                            {
                                Actors[i].DiedOnAnotherLevel = false;
                            }
                            else
                            {
                                Actors[i].DiedOnAnotherLevel = true;
                            }
                        }
                    }


                }

                // The GENERAL flags are derived again from the Articy variables before observers
                // learn of the change.
                CheckMultipleDiedOn();
                CheckOnlyOneAliveAndFirstDeath();

                if (collectionHandler != null)
                {
                    collectionHandler(this, CollectionEventArgs<ActorController>.CollectionChanged(Actors.ToArray()));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " SyncActorDeadStateAndGameState resulted in an error: " + e.Message));
            }
        }

        void SetActorDiedGameState(ActorController actor)
        {
            if (MendelTools.DialogPlayer.CheckArticyFailure())
            {
                return;
            }

            LevelInfo li = MendelTools.SaveSystem.CurrentLevel;
            int currentLevelIndex = 1;
            if (li != null)
            {
                currentLevelIndex = MendelTools.GlobalGameSettings.LevelFlow.GetLevelIndexByName(li.name);
            }

            // Only these four characters have Articy variables; any other character skips the
            // writes but still reaches the GENERAL checks below.
            switch (actor.Character)
            {
                case Characters.Yutani:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("YUTANI.DEAD", true);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("YUTANI.YUTANI_DIED_ON", currentLevelIndex);
                    break;
                case Characters.Thorncroft:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("THORNCROFT.DEAD", true);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("THORNCROFT.THORNCROFT_DIED_ON", currentLevelIndex);
                    break;
                case Characters.Studwick:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("STUDWICK.DEAD", true);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("STUDWICK.STUDWICK_DIED_ON", currentLevelIndex);
                    break;
                case Characters.Saito:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("SAITO.DEAD", true);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("SAITO.SAITO_DIED_ON", currentLevelIndex);
                    break;
                default:
                    break;
            }


            // Runs after the per-character write so that the counts include this death.
            CheckOnlyOneAliveAndFirstDeath();
            CheckMultipleDiedOn();
        }

        void CheckMultipleDiedOn()
        {
            if (MendelTools.DialogPlayer.CheckArticyFailure())
            {
                return;
            }
            //walk through all four died on values and count how many died on each level
            string[] firstDied = { "YUTANI.YUTANI_DIED_ON", "THORNCROFT.THORNCROFT_DIED_ON", "STUDWICK.STUDWICK_DIED_ON", "SAITO.SAITO_DIED_ON" };
            //create a dictionary
            Dictionary<int, int> deathLevels = new Dictionary<int, int>();

            //loop through them
            int[] check = new int[10];
            for (int i = 0; i < check.Length; i++)
            {
                check[i] = 0;
            }

            // Tallies how many of the four characters share each death level; for example, values
            // 2, 2, 0 and 3 give level 2 a count of two, level 0 one and level 3 one.
            for (int i = 0; i < firstDied.Length; i++)
            {
                // A value of 0 is written on revive and is not treated as a level of death, which
                // is why the check below skips key 0.
                int amount = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<int>(firstDied[i], true);
                if(!deathLevels.ContainsKey(amount))
                {
                    deathLevels.Add(amount, 0);
                }
                deathLevels[amount]++;
            }


            // The first level found with two or more deaths is written and the loop stops; if
            // several levels qualify, the one written depends on the dictionary's enumeration
            // order, and if none qualifies the variable keeps its previous value.
            foreach (KeyValuePair<int, int> kvp in deathLevels)
            {
                if(kvp.Key != 0 && kvp.Value > 1)
                {
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("GENERAL.MULTIPLE_DIED_ON", kvp.Key);
                    Debug.Log(LogText.Dialog("Setting the GENERAL.MULTIPLE_DIED_ON to level " + kvp.Key));
                    return;
                }

            }
        }
        void CheckOnlyOneAliveAndFirstDeath()
        {
            if (MendelTools.DialogPlayer.CheckArticyFailure())
            {
                return;
            }

            int count = 0;
            //set if only one is alive
            string[] deadOnes = { "YUTANI.DEAD", "THORNCROFT.DEAD", "STUDWICK.DEAD", "SAITO.DEAD" };

            // Counts how many of the four characters are not flagged dead in Articy.
            for (int i = 0; i < deadOnes.Length; i++)
            {
                bool isDead = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<bool>(deadOnes[i], true);

                if(!isDead)
                {
                    count++;
                }
   
            }
            // A count of zero or one sets ONLY_ONE_ALIVE to true, so it also becomes true when all
            // four are dead.
            if(count > 1)
            {
                Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("GENERAL.ONLY_ONE_ALIVE", false);
                Debug.Log(LogText.Dialog("Setting the GENERAL.ONLY_ONE_ALIVE to false  alive = " + count));
            }
            else
            {
                Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("GENERAL.ONLY_ONE_ALIVE", true);
                Debug.Log(LogText.Dialog("Setting the GENERAL.ONLY_ONE_ALIVE to true alive = " + count));
            }



            //and set whether this was the first death
            if (count == 3)
            {
                // Set from the current count alone: true whenever exactly one of the four is dead,
                // for example one death leaving three alive, and false otherwise.
                Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("GENERAL.FIRSTDEATH", true);
            }
            else
            {
                Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("GENERAL.FIRSTDEATH", false);
            }


        }


        /// <summary>
        /// Clears the dead flag and resets the death level to 0, the value CheckMultipleDiedOn
        /// ignores; the GENERAL flags are not recomputed here.
        /// </summary>
        void SetActorRevivedGameState(ActorController actor)
        {
            if (MendelTools.DialogPlayer.CheckArticyFailure())
            {
                return;
            }

            switch (actor.Character)
            {
                case Characters.Yutani:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("YUTANI.DEAD", false);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("YUTANI.YUTANI_DIED_ON", 0);
                    break;
                case Characters.Thorncroft:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("THORNCROFT.DEAD", false);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("THORNCROFT.THORNCROFT_DIED_ON", 0);
                    break;
                case Characters.Studwick:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("STUDWICK.DEAD", false);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("STUDWICK.STUDWICK_DIED_ON", 0);
                    break;
                case Characters.Saito:
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("SAITO.DEAD", false);
                    Articy.Unity.ArticyDatabase.DefaultGlobalVariables.SetVariableByString("SAITO.SAITO_DIED_ON", 0);
                    break;
                default:
                    break;
            }

        }


        #region event handling
        public void HandleEvent(object sender, ActorEventArgs args)
        {
            if (handler == null)
            {
                return;
            }
            // Attach notices from actors are consumed here, so the tracker's observers see only
            // the Attach notice the tracker itself sends them.
            if (args.Event != ActorEventArgs.EventType.Attach)
            {
                handler(this, args);
            }

            if (args.Event == ActorEventArgs.EventType.ActorDied)
            {
                // The died and revived cases run after the event has been relayed, so observers
                // are notified before the Articy variables change.
                SetActorDiedGameState(args.ActorController);
            }

            if (args.Event == ActorEventArgs.EventType.ActorRevived)
            {
                SetActorRevivedGameState(args.ActorController);
            }
        }

        public void HandleEvent(object sender, NPCEventArgs args)
        {
            if (npcHandler == null)
            {
                return;
            }
            // Attach notices from the NPC controllers are dropped here; every other NPC event is
            // passed on with the tracker as sender.
            if (args.Event != NPCEventArgs.EventType.Attach)
            {
                npcHandler(this, args);
            }
        }

        public void HandleEvent(object sender, HeartRateEventArgs args)
        {
            if (hrhandler == null)
            {
                return;
            }
            // Attach notices are dropped in the same way here, and every other heart-rate event is
            // relayed.
            if (args.Event != HeartRateEventArgs.EventType.Attach)
            {
                hrhandler(this, args);
            }
        }
        #endregion event handling



        public void Attach(IObserver<ActorEventArgs> observer)
        {
            // Removing before adding keeps an observer subscribed at most once, even when Attach
            // is called repeatedly.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            // The new observer is told at once that it is attached; the notice carries a null
            // actor because it comes from the tracker, not from one actor.
            observer.HandleEvent(this, ActorEventArgs.Attach(null));
        }

        public void Detach(IObserver<ActorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        public void Attach(IObserver<HeartRateEventArgs> observer)
        {
            hrhandler -= observer.HandleEvent;
            hrhandler += observer.HandleEvent;

            observer.HandleEvent(this, HeartRateEventArgs.Attach());
        }

        public void Detach(IObserver<HeartRateEventArgs> observer)
        {
            hrhandler -= observer.HandleEvent;
        }

        public void Attach(IObserver<NPCEventArgs> observer)
        {
            npcHandler -= observer.HandleEvent;
            npcHandler += observer.HandleEvent;

            observer.HandleEvent(this, NPCEventArgs.Attach());
        }

        public void Detach(IObserver<NPCEventArgs> observer)
        {
            npcHandler -= observer.HandleEvent;
        }

        public void Attach(IObserver<CollectionEventArgs<ActorController>> observer)
        {
            collectionHandler -= observer.HandleEvent;
            collectionHandler += observer.HandleEvent;
            // A late observer receives the current actor list in the Attached event instead of
            // waiting for the next collection change.
            observer.HandleEvent(this, CollectionEventArgs<ActorController>.Attached(Actors.ToArray()));
        }

        public void Detach(IObserver<CollectionEventArgs<ActorController>> observer)
        {
            collectionHandler -= observer.HandleEvent;
        }
    }
}
