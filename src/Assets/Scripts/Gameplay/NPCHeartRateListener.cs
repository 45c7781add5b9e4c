/*
 * Tracks NPC heart rates and fires one Triggerable when the highest rate rises above
 * RaisedTreshold and another when it falls below LoweredTreshold. On each HeartRateUpdate it polls
 * every NPC actor, stores each rate per character in HeartRates, and keeps the maximum. The
 * _raised/_lowered pair gives hysteresis: each side fires once per crossing, and readings between
 * the two thresholds change nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix
{
    public class NPCHeartRateListener : ExtendedBehavior, IObserver<HeartRateEventArgs>
    {
        public Triggerable NotifyOnRaised;
        public Triggerable NotifyOnLowered;

        public float LoweredTreshold = 70f;
        public float RaisedTreshold = 90f;

        private bool _raised;
        /// <summary>
        /// Starts in the lowered state, so the first rise can fire but an early low reading cannot.
        /// </summary>
        private bool _lowered = true;


        private Dictionary<Characters, int> _heartRates= new Dictionary<Characters, int>();
        public Dictionary<Characters,int> HeartRates{get{return _heartRates;}}

        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.ActorTracker.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.ActorTracker.Detach(this);
        }

        /// <summary>
        /// Inserts or overwrites, so each character keeps only its latest rate.
        /// </summary>
        public void RecordHeartRate(Characters character, int heartRate)
        {
            if (HeartRates.ContainsKey(character))
            {
                HeartRates[character] = heartRate;
            }
            else
            {
                HeartRates.Add(character, heartRate);
            }
        }

        public void HandleEvent(object sender, HeartRateEventArgs args)
        {
            // Stays 0 for other event types or when no NPC is found. That counts as below
            // LoweredTreshold, so after a rise it fires the lowered side.
            int highest = 0;

            if (args.Event == HeartRateEventArgs.EventType.HeartRateUpdate)
            {
                for (var i = 0; i < MendelTools.ActorTracker.Actors.Count; i++)
                {
                    var actor = MendelTools.ActorTracker.Actors[i];


                    if (actor.IsNPC)
                    {
                        // Actors whose AIController is not an NPC are skipped.
                        var npc = actor.AIController as NPC;
                        if (npc != null)
                        {
                            var heartRate = npc.GetHeartRate();
                            RecordHeartRate(npc.Actor.Character, heartRate);

                            if (highest < heartRate)
                            {
                                highest = heartRate;
                            }
                        }
                    }
                }
            }

            // Example with thresholds 70 and 90: a reading of 95 fires raised, 80 does nothing, 60
            // fires lowered, and 65 does nothing.
            if (highest > RaisedTreshold && !_raised)
            {
                _raised = true;
                _lowered = false;

                if (NotifyOnRaised)
                {
                    NotifyOnRaised.Trigger();
                }
            }

            if (highest < LoweredTreshold && !_lowered)
            {
                _raised = false;
                _lowered = true;

                if (NotifyOnLowered)
                {
                    NotifyOnLowered.Trigger();
                }
            }
        }
    }
}
