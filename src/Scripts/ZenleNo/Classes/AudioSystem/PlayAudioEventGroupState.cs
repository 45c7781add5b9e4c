/*
 * Plays a set of AudioEventOption components together as one audio state of a state machine. Enter
 * runs the base setup, starts every group member, then calls SetStoredParameters. Execute watches
 * only the first member and, once it has stopped and HandleDelay allows it, switches to the
 * configured next state. Exit stops all members. Parameters set through this state go to every
 * member and can also be recorded in SavedParameters. Validation reports an empty group or null
 * entries and offers to refill the group from child components.
 */
using FMODUnity;
using System;
using UnityEngine;


namespace TalvaTix.Audio
{
    /// <summary>
    /// State used to play a collection of audio events, used if you wish to sync multiple events more or less on-the-fly
    /// </summary>
    public class PlayAudioEventGroupState : BaseAudioState, IValidatable
    {
        /// <summary>
        /// All Events that play on entry, first one will be the primary event.
        /// </summary>
        [Tooltip("All Events that play on entry, first one will be the primary event.")]
        public AudioEventOption[] Group;

        /// <summary>
        /// Plays all the em
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            for (int i = 0; i < Group.Length; i++)
            {
                Group[i].Play();
            }
            // Runs only after every member has been started.
            SetStoredParameters();
        }

        public override void Excecute()
        {
            // Only Group[0] decides when the state has finished, so other members may still be
            // playing at that moment; Exit then stops them.
            if (PrimaryEvent.IsPlaying == false && Settings.ChangeStateOnFinished != null)
            {
                if(HandleDelay() == true)
                    CurrentFSM.ChangeState(Settings.ChangeStateOnFinished);
            }
        }

        public override void Exit()
        {
            base.Exit();
            for (int i = 0; i < Group.Length; i++)
            {
                Group[i].Stop();
            }
        }

        public override void SetEventParameter(string id, float value, bool storeParameter = false)
        {
            // A stored id is overwritten rather than duplicated: storing "x"=1 and then "x"=0.5
            // leaves 0.5. Without storeParameter, only the live members change.
            if(storeParameter == true)
                if (SavedParameters.ContainsKey(id))
                {
                    SavedParameters[id] = value;
                }
                else
                {
                    SavedParameters.Add(id, value);
                }

            for (int i = 0; i < Group.Length; i++)
            {
                Group[i].SetEventParameter(id, value);
            }
        }

        /// <summary>
        /// Throws if Group is null or empty, so Execute needs at least one entry.
        /// </summary>
        public AudioEventOption PrimaryEvent { get { return Group[0]; } }

        [ContextMenu("Rename based on FmodEvent")]
        public override void RenameBasedOnFmodInstance()
        {
            if(Group == null || Group.Length == 0)
            {
                return;
            }
            
            if(Group[0].EventEmitter == null)
            {
                return;
            }

            // Keeps the text after the last slash, so an Event path "a/b/Theme" renames the object
            // to "ThemeState".
            var splits = Group[0].EventEmitter.Event.Split('/');
            var finalName = splits[splits.Length - 1];
            name = finalName + "State";
        }

        public void FetchOptionsFromChildren()
        {
            // Replaces Group with every AudioEventOption on this object and its children.
            Group = GetComponentsInChildren<AudioEventOption>();
        }

        public void AssertVariableDataIsValid()
        {
            if(Group == null || Group.Length == 0)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType() + " Group is empty, at least one AudioEventOption is required for state to function properly. ", this, "Refresh Group", FetchOptionsFromChildren);
                return;
            }

            // Every entry is checked, but only one issue is registered however many nulls are
            // found.
            bool invalidGroupElements = false;
            for (int i = 0; i < Group.Length; i++)
            {
                if(Group[i] == null)
                {
                    invalidGroupElements = true;
                }
            }
            if(invalidGroupElements == true)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType() + " Null-entries (empty) found in Group.", this, "Refresh Group", FetchOptionsFromChildren);
            }
        }

        public override void TriggerOneShotAudio(int index)
        {
            // Only the primary member's OneShotTriggers are used.
            if(Group != null && Group.Length > 0)
                Group[0].OneShotTriggers[index].Trigger();
        }
    }
}
