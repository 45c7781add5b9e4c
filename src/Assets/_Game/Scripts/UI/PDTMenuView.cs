/*
 * Keeps a fixed pool of slot widgets in sync with the tracked actors. Initialize collects the
 * child slots once. Each collection or availability event then rebuilds a filtered list of NPC
 * actors, hands them to the slots in order and hides any leftover slots. Update stamps the current
 * frame so that a slot being enabled can tell whether this view was already running.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix.UI
{
    public class PDTMenuView : MenuView, IObserver<CollectionEventArgs<ActorController>>, IObserver<ActorEventArgs>
	{
        public PDTMenuViewSlot[] Slots { get; private set; }
        public GameObject PDTSlotsParent;

        /// <summary>
        /// Frame number of this view's latest Update. The initial -100 is far from any real frame
        /// count, so slots treat the view as not yet running until its first Update.
        /// </summary>
        public int lastFrameWasAlive = -100;

		void Update ()
        {
            lastFrameWasAlive = Time.frameCount;
        }

        public override void Initialize()
        {
            if (PDTSlotsParent != null)
                Slots = PDTSlotsParent.GetComponentsInChildren<PDTMenuViewSlot>();

            // Each slot gets its back reference before Initialized is set, and UpdateSlots returns
            // early until then.
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].ParentView = this;
            }
            
            Initialized = true;
        }

        private void UpdateSlots (ActorController[] actors)
        {
            if (!Initialized)
                return;

            if (actors == null)
                Debug.Log("Actors was null");

            List<ActorController> currentActors = new List<ActorController>();
            for (int i = 0; i < actors.Length; i++)
            {
                ActorController ac = actors[i];
                // Only NPC actors that are Available take a slot. The alive test reduces to
                // "alive, or dead but not on another level", so an NPC that died on this level
                // keeps its slot while one that died elsewhere does not.
                if ( ! ac.IsNPC) continue;

                if (ac.Available)
                {
                    if (ac.IsAlive || (! ac.IsAlive && ! ac.DiedOnAnotherLevel))
                        currentActors.Add(actors[i]);
                }
            }

            // Slots are filled in list order. With 5 slots and 3 qualifying actors, slots 0-2 are
            // enabled and retargeted, and slots 3-4 are deactivated without their target being
            // cleared.
            for (int i = 0; i < Slots.Length; i++)
            {
                if (i < currentActors.Count)
                {
                    Slots[i].gameObject.SetActive(true);
                    Slots[i].SetTarget(currentActors[i]);
                }
                else
                {
                    Slots[i].gameObject.SetActive(false);
                }
            }
        }

        public void HandleEvent(object sender, CollectionEventArgs<ActorController> args)
        {
            if (ApplicationQuitting) return;

            if (args.Event == CollectionEventArgs<ActorController>.EventType.Initialized || args.Event == CollectionEventArgs<ActorController>.EventType.CollectionChanged)
            {
                UpdateSlots(args.Items);
            }
        }

        public void HandleEvent(object sender, ActorEventArgs args)
        {
            // Availability events carry no actor list, so the full list is read from the tracker
            // instead.
            if (args.Event == ActorEventArgs.EventType.AvailabilityChanged)
                UpdateSlots(MendelTools.ActorTracker.Actors.ToArray());
        }
    }
}
