/*
 * Binds the mute toggle and the music, dialogue and effects sliders to the audio manager and to
 * the player's saved audio settings. Initialize copies the saved values into the controls. Each
 * setter passes a change to the audio manager when that manager is initialized and records it in
 * player data. Leaving through ShowPreviousView saves player data before going back.
 */
using UnityEngine;
using UnityEngine.UI;
using TalvaTix.Audio;

namespace TalvaTix.UI
{
    public class AudioSettingsMenuView : AnimatedMenuView
    {
        public Slider MusicSlider;
        public Slider DialogSlider;
        public Slider SFXSlider;
        public MendelToggle MuteToggle;

        /// <summary>
        /// When false, Initialize leaves the controls at whatever values they already hold.
        /// </summary>
        public bool ApplyOnInitialize = true;

        public override void Initialize()
        {
            base.Initialize();
            if (ApplyOnInitialize)
            {
                if (CheckPlayerDataAccess())
                {
                    if (MuteToggle != null)
                    {
                        // MendelToggle.SetValue raises OnChanged, so any listener wired to the
                        // toggle also runs here.
                        MuteToggle.SetValue(MendelTools.SaveSystem.PlayerData.AudioSettings.Sound);
                    }
                    if (MusicSlider != null)
                    {
                        // Assigning Slider.value also fires the slider's onValueChanged listeners
                        // when the value differs.
                        MusicSlider.value = MendelTools.SaveSystem.PlayerData.AudioSettings.MusicVolume;
                    }
                    if (DialogSlider != null)
                    {
                        DialogSlider.value = MendelTools.SaveSystem.PlayerData.AudioSettings.DialogueVolume;
                    }
                    if (SFXSlider != null)
                    {
                        SFXSlider.value = MendelTools.SaveSystem.PlayerData.AudioSettings.SFXVolume;
                    }
                }
            }
            Initialized = true;
        }

        /// <summary>
        /// The toggle value means sound on, so it is inverted for the manager: true unmutes and
        /// false mutes. Without a ready audio manager nothing is stored in player data either.
        /// </summary>
        public void MuteGeneral(bool value)
        {
            if (MendelTools.AudioManager != null && MendelTools.AudioManager.Initialized)
            {
                MendelTools.AudioManager.SetMasterMute(!value);
                if (CheckPlayerDataAccess())
                {
                    MendelTools.SaveSystem.PlayerData.AudioSettings.Sound = value;
                }
            }
            else
            {
                Debug.LogError((LogText.SystemError("AudioManager missing..")));
            }
        }

        public void SetMusicVolume(float value)
        {
            // Unlike muting, the volume is still written to player data when the audio manager is
            // missing or not initialized.
            if (MendelTools.AudioManager != null && MendelTools.AudioManager.Initialized)
            {
                MendelTools.AudioManager.SetMusicVolume(value);
            }

            if (CheckPlayerDataAccess())
            {
                MendelTools.SaveSystem.PlayerData.AudioSettings.MusicVolume = value;
            }
        }

        public void SetDialogueVolume(float value)
        {
            if (MendelTools.AudioManager != null && MendelTools.AudioManager.Initialized)
            {
                MendelTools.AudioManager.SetDialogueVolume(value);
            }

            if (CheckPlayerDataAccess())
            {
                MendelTools.SaveSystem.PlayerData.AudioSettings.DialogueVolume = value;
            }
        }

        public void SetSFXVolume(float value)
        {
            if (MendelTools.AudioManager != null && MendelTools.AudioManager.Initialized)
            {
                MendelTools.AudioManager.SetSFXVolume(value);
            }

            if (CheckPlayerDataAccess())
            {
                MendelTools.SaveSystem.PlayerData.AudioSettings.SFXVolume = value;
            }
        }

        public override void ShowPreviousView()
        {
            // Saving before going back persists every slider and toggle change made while the view
            // was open.
            MendelTools.SaveSystem.SavePlayerData();
            base.ShowPreviousView();
        }

        /// <summary>
        /// Returns true only when player data and its GameSettings both exist, and logs which one
        /// is missing otherwise.
        /// </summary>
        bool CheckPlayerDataAccess()
        {
            if (MendelTools.SaveSystem.PlayerData != null)
            {
                if (MendelTools.SaveSystem.PlayerData.GameSettings != null)
                {
                    return true;
                }
                else
                {
                    Debug.LogError(LogText.System(GetType().Name + "SaveSystem player data is missing settings"), this);
                    return false;
                }
            }
            else
            {
                Debug.LogError(LogText.System(GetType().Name + "SaveSystem is missing player data"), this);
                return false;
            }
        }

        /// <summary>
        /// Maps 0 to false and 1 to true; every other value, such as 2 or -1, gives false.
        /// </summary>
        bool IndexToBool(int value)
        {
            bool returnValue = false;
            if (value == 0)
            {
                returnValue = false;
            }
            else if (value == 1)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Inverse of IndexToBool: true gives 1 and false gives 0.
        /// </summary>
        int BoolToIndex(bool value)
        {
            if (value)
            {
                return 1;
            }
            return 0;
        }
    }
}
