/*
 * Picks one AudioEventOption at random from the options found among this object's children, plays
 * it on Enter and stops it on Exit. Enter fills Options from the children when the array is
 * missing or empty, and PickRandomOption refetches it if it finds a null entry.
 * SelectedAudioOption is the shared state: EventEmitter, Excecute, Exit, SetEventParameter and
 * TriggerOneShotAudio all act on the option it holds. When ChangeStateOnFinished is set, Excecute
 * waits for that option to stop and for HandleDelay before changing state.
 */
using FMODUnity;
using UnityEngine;

namespace TalvaTix.Audio
{
    /// <summary>
    /// State that will play a random song based on pool of given songs, based on material.
    /// </summary>
    public class PlayRandomAudioEventState : BaseAudioState, IValidatable
    {
        /// <summary>
        /// LevelMusicOptions found from children from which this state will pick randomly from and play.
        /// </summary>
        [Tooltip("LevelMusicOptions found from children from which this state will pick randomly from and play.")]
        public AudioEventOption[] Options;

        /// <summary>
        /// Check this if you don't want the same song never to play after another.
        /// </summary>
        [Tooltip("Check this if you don't want the same song never to play after another.")]
        public bool NeverPlaySame;

        /// <summary>
        /// Currently playing option
        /// </summary>
        private AudioEventOption _current;

        /// <summary>
        /// Randomly selected AudioEventOption from the array of options
        /// </summary>
        public AudioEventOption SelectedAudioOption
        {
            get { return _current; }
            private set { _current = value; }
        }

        public override FMODUnity.StudioEventEmitter EventEmitter
        {
            get
            {
                // Stays null until Enter has picked an option, and again after an Enter that found
                // no options.
                if (SelectedAudioOption != null)
                {
                    return SelectedAudioOption.EventEmitter;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Picksrandom song from options-list
        /// </summary>
        public override void Enter()
        {
            DelayTimer.Reset();
            if(Options == null || Options.Length == 0)
            {
                FetchOptionsFromChildren();
            }

            // Options can still be empty here if no child has an AudioEventOption, because
            // FetchOptionsFromChildren then returns an empty array.
            if (Options.Length <= 0)
            {
                Debug.LogError(LogText.AudioError(GetType().Name + ": No AudioEventOption found in children!"), this);
                SelectedAudioOption = null;
                return;
            }

            SelectedAudioOption = PickRandomOption();
            SelectedAudioOption.Play();
            // Runs after Play, so the new option's instance exists when the stored parameters are
            // applied to it.
            SetStoredParameters();
        }

        public override void Excecute()
        {
            if (SelectedAudioOption.IsPlaying == false && Settings.ChangeStateOnFinished != null)
            {
                if (HandleDelay() == true)
                    CurrentFSM.ChangeState(Settings.ChangeStateOnFinished);
            }
        }

        public override void Exit()
        {
            if(SelectedAudioOption.IsPlaying == true)
            {
                SelectedAudioOption.Stop();
            }
        }
        
        public AudioEventOption PickRandomOption()
        {
            // The array holds nulls when a child option was destroyed after the last fetch. A
            // single null triggers one refetch of the whole array.
            for (int i = 0; i < Options.Length; i++)
            {
                if (Options[i] == null)
                {
                    Debug.LogError(LogText.AudioError(GetType().Name + "Null option found in options array."));
                    FetchOptionsFromChildren();
                    break;
                }
            }

            AudioEventOption newSongOption = null;
            if (NeverPlaySame == true)
            {
                int attempts = 100;
                // Redraws until the pick differs from the current option. With only one option
                // this cannot succeed: the loop stops once attempts falls below zero, after 102
                // draws (attempts 100 down to -1), and then returns the same option again.
                while (newSongOption == SelectedAudioOption || newSongOption == null)
                {
                    newSongOption = Options[Random.Range(0, Options.Length)];
                    if (attempts < 0)
                    {
                        break;
                    }
                    attempts--;
                }
            }
            else
            {
                newSongOption = Options[Random.Range(0, Options.Length)];
            }
            return newSongOption;
        }

        public void FetchOptionsFromChildren()
        {
            Options = GetComponentsInChildren<AudioEventOption>();
        }

        public override void SetEventParameter(string id, float value, bool storeParameter = true)
        {
            // The value is stored even when no option has been selected yet, so it is not lost
            // before Enter picks one.
            if(storeParameter == true)
                if (SavedParameters.ContainsKey(id))
                {
                    SavedParameters[id] = value;
                }
                else
                {
                    SavedParameters.Add(id, value);
                }

            if (SelectedAudioOption != null)
            {
                SelectedAudioOption.SetEventParameter(id, value);
            }
        }

        public override void TriggerOneShotAudio(int index)
        {
            if(SelectedAudioOption == null)
            {
                Debug.LogError(LogText.AudioError(GetType().Name + ": Unnable to Handle Audio Event as no option has yet been selected!"));
                return;
            }

            // Only checks the upper bound, so index 2 needs at least three one-shot triggers on
            // the selected option.
            if (SelectedAudioOption.OneShotTriggers.Length > index)
            {
                SelectedAudioOption.OneShotTriggers[index].Trigger();
            }
            else
            {
                Debug.LogError(LogText.AudioError(GetType().Name + ": No such oneshot event in " + SelectedAudioOption.name));
            }
        }

        /// <summary>
        /// Unity calls this when the transform's children change, so Options follows options that
        /// are added or removed.
        /// </summary>
        private void OnTransformChildrenChanged()
        {
            FetchOptionsFromChildren();
        }

        public void AssertVariableDataIsValid()
        {
            if(Options == null || Options.Length == 0)
            {
                // The registered solution, Refresh Options, refills the array from the children.
                // The method returns here because checking the entries of an empty array would add
                // nothing.
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType() + " Options is empty, at least one AudioEventOption is required for state to function properly. ", this, "Refresh Options", FetchOptionsFromChildren);
                return;
            }

            for (int i = 0; i < Options.Length; i++)
            {
                if(Options[i] == null)
                {
                    // Breaks after the first null, so the issue is registered once however many
                    // entries are null.
                    ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType() + " Null-entries (empty) found in options. ", this, "Refresh Options", FetchOptionsFromChildren);
                    break;
                }
            }
        }
    }
}
