/*
 * Sends one of four movement or hiding commands to the Alien's AI controller. When no target actor
 * is set, the one held by the actor tracker is used and stored. TriggerAction dispatches on
 * Command. Each command method reaches the AI through the Alien property, which casts the actor's
 * AIController and caches the result.
 */
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// Triggers a command for the Alien.
    /// The commands available are
    ///     Hide At
    ///     Move To
    ///     Run To
    /// This triggerable also has a "Stop Hiding" command which simply tells the Alien
    /// it no longer needs to hide so it returns to wherever it was.
    /// </summary>
    public class CommandAlienAction : TriggerableAction
    {
        public enum AlienCommands
        {            
            MoveTo,
            RunTo,
            Hide,
            StopHiding
        }

        public AlienCommands Command;
        public ActorController TargetAlien;
        public Waypoint TargetWaypoint;

        private Alien _alien;

        public override void TriggerAction(ActorController triggerer = null)
        {
            // The fallback is written into the field, so later triggers keep using this actor even
            // if the tracker's Alien changes.
            if (TargetAlien == null)
            {
                TargetAlien = MendelTools.ActorTracker.Alien;
            }

            if (TargetAlien == null)
            {
                Debug.LogError("Could not give commands to Alien because one was not found.");
                return;
            }            

            // Values outside the four commands fall through to default and do nothing.
            switch (Command)
            {
                case AlienCommands.MoveTo:
                    MoveTo();
                    break;
                case AlienCommands.RunTo:
                    RunTo();
                    break;
                case AlienCommands.Hide:
                    Hide();
                    break;
                case AlienCommands.StopHiding:
                    StopHiding();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shares ReceiveMoveToCommand with RunTo; the false flag is the only difference.
        /// </summary>
        public void MoveTo()
        {
            if (TargetAlien == null && TargetWaypoint != null)
            {
                return;
            }
            Alien.ReceiveMoveToCommand(TargetWaypoint,false);
        }

        public void RunTo()
        {
            if (TargetAlien == null && TargetWaypoint != null)
            {
                return;
            }
            // Passing true is what separates running from MoveTo's walking.
            Alien.ReceiveMoveToCommand(TargetWaypoint,true);
        }

        public void Hide()
        {
            if (TargetAlien == null)
            {
                return;
            }
            // TargetWaypoint is passed even when null; how that is handled is up to
            // ReceiveHideToCommand.
            Alien.ReceiveHideToCommand(TargetWaypoint);
        }

        public void StopHiding()
        {
            if (TargetAlien == null)
            {
                return;
            }
            // Takes no waypoint, unlike the other three commands.
            Alien.ReceiveStopHidingCommand();
        }

        /// <summary>
        /// Returns null when there is no target actor.
        /// </summary>
        public Alien Alien
        {
            get
            {
                if (TargetAlien == null)
                {
                    return null;
                }

                // The cast result is cached once it succeeds and is not refreshed if TargetAlien
                // is later reassigned. If AIController is not an Alien, the as-cast yields null
                // and the lookup is retried on each access.
                if (_alien == null)
                {
                    _alien = TargetAlien.AIController as Alien;
                }
                return _alien;
            }
        }
    }
}
