/*
 * Picks the game's text language and keeps it in the saved player data. Each language button and
 * both startup paths, the saved key or the device language, end in SetLanguageWithKey. That method
 * pushes the key into the Articy localization, stores it in PlayerData during play, and on the
 * first-run check opens the privacy policy view. Initialize applies the saved key, and Hide asks
 * SaveSystem to save player data, so a choice made here is saved when the menu closes.
 */
using System;
using Articy.Unity;
using Articy.Unity.Utils;
using static MendelTools;
using Newtonsoft.Json;
using TalvaTix.UI;
using LannovanRandomUtils;
using UnityEngine;

namespace TalvaTix
{
	public class LanguageSettingsMenuView : AnimatedMenuView
	{
        public UnityEngine.GameObject BackButton;

		/// <summary>
		/// Short keys stored in PlayerData.Language and passed to
		/// ArticyDatabase.Localization.Language. SetLanguage matches saved strings against these
		/// exact values, so renaming one makes older saved keys fall back to English.
		/// </summary>
		private const string ENGLISH_KEY = "en";
		private const string FRENCH_KEY = "fr";
		private const string SPANISH_KEY = "es";
		private const string GERMAN_KEY = "de";
		private const string JAPANESE_KEY = "jp";
		private const string KOREAN_KEY = "ko";
		private const string ITALIAN_KEY = "it";
		private const string PORTUGUESE_KEY = "ptbr";
		private const string RUSSIAN_KEY = "ru";
		public static string[] ALL_LANG_KEYS = new string[]{ENGLISH_KEY,FRENCH_KEY,SPANISH_KEY,GERMAN_KEY,JAPANESE_KEY,KOREAN_KEY,ITALIAN_KEY,PORTUGUESE_KEY,RUSSIAN_KEY};


		bool _isInitialCheck;

		/// <summary>
		/// True while the menu acts as the first-run language prompt. The setter hides the back
		/// button in that mode, and OnLanguageSelected then moves on to the privacy policy.
		/// </summary>
		public bool IsInitialCheck {
			get { return this._isInitialCheck;}
			set {
				this._isInitialCheck = value;
				ShowBackButton(!this._isInitialCheck);
			}
		}

        /// <summary>
        /// An unassigned BackButton is logged as an error instead of throwing.
        /// </summary>
        public void ShowBackButton(bool value)
        {
            if (BackButton != null)
                BackButton.SetActive(value);
            else
                Debug.LogError(LogText.SystemError("Missing backButton"), this);
        }
        public override void Initialize()
        {
            SetSavedLanguage();
            Initialized = true;
        }
        /// <summary>
        /// There are three outcomes. Player data with settings and a non-empty key applies that
        /// key. Player data with settings but an empty key changes nothing and keeps the active
        /// language. Missing player data or settings forces English.
        /// </summary>
        public void SetSavedLanguage()
        {
            string language = ENGLISH_KEY;
            if (CheckPlayerDataAccess())
            {
                language = SaveSystem.PlayerData.Language;
                if (string.IsNullOrEmpty(language))
                {
                    return;
                }
                SetLanguage(language);
            }
            else
            {
                SetEnglish();
            }
        }
        /// <summary>
        /// Maps Unity's Application.systemLanguage to a key, and any language without a case falls
        /// to English. Unlike SetSavedLanguage, this ignores the saved key but overwrites it
        /// through SetLanguageWithKey.
        /// </summary>
        public void SetSystemLanguage()
        {
            SystemLanguage currentLanguage = Application.systemLanguage;
            Debug.Log(LogText.System("System Language : " + currentLanguage));
            switch (currentLanguage)
            {
                case (SystemLanguage.English):
                    SetEnglish();
                    break;
                case (SystemLanguage.French):
                    SetFrench();
                    break;
                case (SystemLanguage.German):
                    SetGerman();
                    break;
                case (SystemLanguage.Italian):
                    SetItalian();
                    break;
                case (SystemLanguage.Japanese):
                    SetJapanese();
                    break;
                case (SystemLanguage.Korean):
                    SetKorean();
                    break;
                case (SystemLanguage.Portuguese):
                    SetPortuguese();
                    break;
                case (SystemLanguage.Russian):
				SetRussian ();
                    break;
                case (SystemLanguage.Spanish):
                    SetSpanish();
                    break;
                default:
                    SetEnglish();
                    break;
            }
        }
        /// <summary>
        /// Trims first, so a stored " fr " still matches. A key that is blank after trimming, or
        /// unknown like "zh", becomes English, and "en" is then saved in its place.
        /// </summary>
        private void SetLanguage(string key)
        {
			key = key.Trim ();

            if (string.IsNullOrEmpty(key))
            {
                SetEnglish();
                return;
            }
			switch (key)
            {
                case (ENGLISH_KEY):
                    SetEnglish();
                    break;
                case (FRENCH_KEY):
                    SetFrench();
                    break;
                case (ITALIAN_KEY):
                    SetItalian();
                    break;
                case (SPANISH_KEY):
                    SetSpanish();
                    break;
                case (JAPANESE_KEY):
                    SetJapanese();
                    break;
                case (KOREAN_KEY):
                    SetKorean();
                    break;
                case (GERMAN_KEY):
                    SetGerman();
                    break;
                case (PORTUGUESE_KEY):
                    SetPortuguese();
                    break;
                case (RUSSIAN_KEY):
                    SetRussian();
                    break;
                default:
                    SetEnglish();
                    break;
            }
        }
        /// <summary>
        /// Picking a language moves on to the privacy policy only on the first-run check and only
        /// in play mode, so inspector clicks in edit mode never navigate.
        /// </summary>
        private void OnLanguageSelected()
        {
            if (IsInitialCheck && Application.isPlaying)
                UIManager.PrivacyPolicy.ShowMenuView();
        }


        /// <summary>
        /// Saving comes before the base hide, so the key written by SetLanguageWithKey is kept
        /// whenever this menu closes.
        /// </summary>
        public override void Hide()
        {
            SaveSystem.SavePlayerData();
            base.Hide();
        }

        /// <summary>
        /// Returns true only when both PlayerData and its GameSettings exist, and each missing
        /// level logs its own error.
        /// </summary>
        private bool CheckPlayerDataAccess()
        {
            if (SaveSystem.PlayerData != null)
            {
				if (SaveSystem.PlayerData.GameSettings != null)
                    return true;
                Debug.LogError(LogText.System(GetType().Name + "SaveSystem player data is missing settings"), this);
                return false;
            }
            Debug.LogError(LogText.System(GetType().Name + "SaveSystem is missing player data"), this);
            return false;
        }
        [InspectorButton]
        public void SetEnglish()
        {
            SetLanguageWithKey(ENGLISH_KEY);
        }
        [InspectorButton]
        public void SetFrench()
        {
            SetLanguageWithKey(FRENCH_KEY);
        }
        [InspectorButton]
        public void SetGerman()
        {
            SetLanguageWithKey(GERMAN_KEY);
        }
        [InspectorButton]
        public void SetItalian()
        {
            SetLanguageWithKey(ITALIAN_KEY);
        }
        [InspectorButton]
        public void SetSpanish()
        {
            SetLanguageWithKey(SPANISH_KEY);
        }
        [InspectorButton]
        public void SetJapanese()
        {
            SetLanguageWithKey(JAPANESE_KEY);
        }
        [InspectorButton]
        public void SetKorean()
        {
            SetLanguageWithKey(KOREAN_KEY);
        }
        [InspectorButton]
        public void SetPortuguese()
        {
            SetLanguageWithKey(PORTUGUESE_KEY);
        }
        [InspectorButton]
        public void SetRussian()
        {
            SetLanguageWithKey(RUSSIAN_KEY);
        }
        /// <summary>
        /// The localization changes first. The key is stored only in play mode with player data
        /// present, so edit-mode clicks leave save data alone. Only after that can the first-run
        /// check advance.
        /// </summary>
        void SetLanguageWithKey(string key)
        {
            Debug.Log(LogText.System("Localization changed to " + key));
            SetLocalization(key);
            if (Application.isPlaying && SaveSystem.PlayerData != null)
                SaveSystem.PlayerData.Language = key;
            OnLanguageSelected();
        }
		/// <summary>
		/// Static, so it works without a view instance. An exception from the Articy setter is
		/// logged and swallowed, so callers continue regardless.
		/// </summary>
		public static void SetLocalization(string localization_id)
		{
			
			try 
			{
				ArticyDatabase.Localization.Language = localization_id;
			} 
			catch(Exception e)
			{
				Debug.LogError (LogText.System ("Localization change resulted in exception : " + e.Message));
			}
		}
    }
}
