/*
 * Sends one chosen command to a PlayableDirector when triggered, and reports a validator issue
 * when the director reference is unset. Triggering with no director assigned does nothing.
 */
using TalvaTix;
using UnityEngine;
using UnityEngine.Playables;

namespace TalvaTix
{
    public class SetPlayableDirectorAction : TriggerableAction, IValidatable
    {
        public enum PlayableCommands
        {
            Play,
            Pause,
            Resume,
            Stop,
            Reset,
        }

        public PlayableDirector TargetPlayable;
        public PlayableCommands Command;

        public override void TriggerAction(ActorController triggerer = null)
        {
            if(TargetPlayable != null)
            {
                switch (Command)
                {
                    case PlayableCommands.Play:
                        TargetPlayable.Play();
                        break;
                    case PlayableCommands.Pause:
                        TargetPlayable.Pause();
                        break;
                    case PlayableCommands.Resume:
                        TargetPlayable.Resume();
                        break;
                    case PlayableCommands.Stop:
                        TargetPlayable.Stop();
                        break;
                    // Reset rewinds time to zero, stops playback, then evaluates once; setting
                    // time first matters because Evaluate works at the director's current time.
                    case PlayableCommands.Reset:
                        TargetPlayable.time = 0;
                        TargetPlayable.Stop();
                        TargetPlayable.Evaluate();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The only check is that TargetPlayable is assigned, since TriggerAction otherwise skips
        /// every command.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if(TargetPlayable == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to target playable", this);
            }
        }
    }
}
