/*
 * Describes alien behaviour events as EventArgs. Each static factory sets Event to one EventType
 * and fills only the properties that kind uses, leaving the rest null or false. Setters are
 * private, so the values are fixed once the factory returns, and a handler reads Event first and
 * then only the fields that case sets.
 */
using System;

namespace TalvaTix
{
    public class AlienEventArgs : EventArgs
    {
        /// <summary>
        /// Attach is the first member, so it is also the value of Event in an instance made with
        /// the plain constructor.
        /// </summary>
        public enum EventType
        {
            Attach,
            ChangedArea,
            EnterDucts,
            ExitDucts,
            SeesNPC,
            ChangesNPCTarget,
            LostTargets,
            AfterKill,
            DetectedByMTZ,
            LostByMTZ,
            StartChase,
            EndChase,
            HearSound,
            PursuingPlayer,
            StopPursuingPlayer
        };

        public EventType Event { get; private set; }
        /// <summary>
        /// Set only by ChangedArea, EnterDucts (true) and ExitDucts (false); every other event
        /// leaves it false.
        /// </summary>
        public bool InDucts { get; private set; }
        /// <summary>
        /// The target involved in SeesNPC, ChangesNPCTarget (the new one), LostTargets, AfterKill
        /// and StartChase; null for every other kind.
        /// </summary>
        public ActorController SeenTarget { get; private set; }
        /// <summary>
        /// Set only for ChangesNPCTarget, alongside the new target in SeenTarget.
        /// </summary>
        public ActorController PreviousTarget { get; private set; }
        /// <summary>
        /// Set only for the DetectedByMTZ and LostByMTZ events.
        /// </summary>
        public MotionTrackerZone MotionTracker { get; private set; }

        public static AlienEventArgs OnAttachEvent()
        {
            return new AlienEventArgs { Event = EventType.Attach };
        }

        /// <summary>
        /// Unlike EnterDucts and ExitDucts, the ducts flag here comes from the caller.
        /// </summary>
        public static AlienEventArgs ChangedArea(bool inDucts)
        {
            return new AlienEventArgs { Event = EventType.ChangedArea, InDucts = inDucts };
        }

        public static AlienEventArgs EnterDucts()
        {
            return new AlienEventArgs { Event = EventType.EnterDucts, InDucts = true };
        }

        public static AlienEventArgs ExitDucts()
        {
            return new AlienEventArgs { Event = EventType.ExitDucts, InDucts = false };
        }

        public static AlienEventArgs SeesNPC(ActorController newTarget)
        {
            return new AlienEventArgs { Event = EventType.SeesNPC, SeenTarget = newTarget };
        }

        public static AlienEventArgs ChangesNPCTarget(ActorController newTarget, ActorController previousTarget)
        {
            return new AlienEventArgs { Event = EventType.ChangesNPCTarget, SeenTarget = newTarget, PreviousTarget = previousTarget };
        }

        /// <summary>
        /// Produces the LostTargets kind even though the factory name is singular.
        /// </summary>
        public static AlienEventArgs LostTarget(ActorController currentTarget)
        {
            return new AlienEventArgs { Event = EventType.LostTargets, SeenTarget = currentTarget };
        }

        public static AlienEventArgs AfterKill(ActorController currentTarget)
        {
            return new AlienEventArgs { Event = EventType.AfterKill, SeenTarget = currentTarget };
        }

        public static AlienEventArgs DetectedByMTZ(MotionTrackerZone trackerZone)
        {
            return new AlienEventArgs { Event = EventType.DetectedByMTZ, MotionTracker = trackerZone };
        }

        public static AlienEventArgs LostByMTZ(MotionTrackerZone trackerZone)
        {
            return new AlienEventArgs { Event = EventType.LostByMTZ, MotionTracker = trackerZone };
        }

        public static AlienEventArgs StartChase(ActorController currentTarget)
        {
            return new AlienEventArgs { Event = EventType.StartChase, SeenTarget = currentTarget };
        }

        /// <summary>
        /// Carries only the kind; unlike StartChase, no target is attached.
        /// </summary>
        public static AlienEventArgs EndChase()
        {
            return new AlienEventArgs { Event = EventType.EndChase };
        }

        public static AlienEventArgs HearSound()
        {
            return new AlienEventArgs { Event = EventType.HearSound };
        }

        public static AlienEventArgs PursuingPlayer()
        {
            return new AlienEventArgs { Event = EventType.PursuingPlayer };
        }

        public static AlienEventArgs StopPursuingPlayer()
        {
            return new AlienEventArgs { Event = EventType.StopPursuingPlayer };
        }
    }
}
