/*
 * Wraps Unity's Screen and QualitySettings so a settings menu can work with plain indices and
 * display strings. ResolutionOptions builds and caches a list of distinct screen sizes once, and
 * ResolutionNames, CurrentResolutionIndex and SetResolution all index into that same list. Quality
 * and shadow levels are also passed as indices that line up with the name arrays here and with
 * Unity's quality names.
 */
using System.Collections.Generic;
using UnityEngine;


namespace TalvaTix.Utilities
{
    public static class GraphicSettingsUtility
    {
		/// <summary>
		/// Only read by isWidescreen; entries are matched on exact width and height, so their order
		/// here does not matter.
		/// </summary>
		public static readonly Resolution[] SupportedResolutions = new Resolution[]
		{
			new Resolution() { width = 7680, height = 4320 },
			new Resolution() { width = 5120, height = 2880 },
			new Resolution() { width = 4096, height = 2304 },
			new Resolution() { width = 3840, height = 2160 },
			new Resolution() { width = 1920, height = 1080 },
			new Resolution() { width = 1280, height = 720 },
			new Resolution() { width = 2048, height = 1152 },
			new Resolution() { width = 2560, height = 1440 },
			new Resolution() { width = 2880, height = 1620 },
			new Resolution() { width = 3200, height = 1800 },
			new Resolution() { width = 1024, height = 576 },
			new Resolution() { width = 1366, height = 768 },
			new Resolution() { width = 1600, height = 900 }

		};
        /// <summary>
        /// Indexed by a bool as 0 or 1, so "NO" must stay first.
        /// </summary>
        public static readonly string[] YesAndNo = new string[] { "NO", "YES" };
        /// <summary>
        /// Index matches the level passed to SetShadowLevel, for example 0 is "VERY HIGH" and 4 is
        /// "NONE".
        /// </summary>
        public static readonly string[] ShadowQualityNames = new string[] {  "VERY HIGH", "HIGH", "MEDIUM",  "LOW", "NONE" };

		static List<Resolution> _resolutionOptions;
		static IList<Resolution> _resolutionOptionsReadOnly;

		public static void SetResolution(int index, bool fullScreen)
		{
			// An index past the list falls back to the first option; CurrentResolutionIndex uses
			// the same index 0 fallback.
			if (index >= ResolutionOptions.Count)
				index = 0;

			Resolution res = ResolutionOptions[index];

			// The refresh rate is the one kept for this size when the list was built.
			Screen.SetResolution(res.width, res.height, fullScreen, res.refreshRate);
		}

		public static void SetFullScreen(bool fullscreen)
		{
			Screen.fullScreen = fullscreen;
		}

		public static void SetOverallQualityLevel(int qualityLevel)
		{
			// An index past the configured quality levels falls back to level 0.
			if (qualityLevel >= GraphicsQualityNames.Length)
				qualityLevel = 0;
			QualitySettings.SetQualityLevel(qualityLevel);
		}

		public static void SetVSYNC(bool enabled)
		{
			if (enabled)
			{
				// 1 syncs each frame to every vertical blank, 0 turns syncing off.
				QualitySettings.vSyncCount = 1;
			}
			else
			{
				QualitySettings.vSyncCount = 0;
			}
		}

		public static void AdjustBrightness(float brightness)
		{

		}

		public static int CurrentResolutionIndex
		{
			get
			{
				Resolution currentResolution = Screen.currentResolution;
				// Reading ResolutionOptions first builds the cache, so _resolutionOptions is set
				// before it is indexed below.
				for (int i = 0; i < ResolutionOptions.Count; i++)
				{
					if (Screen.currentResolution.width == _resolutionOptions[i].width)
					{
						if (Screen.currentResolution.height == _resolutionOptions[i].height)
						{
							// Returns the first option whose width and height both match the
							// current screen; refresh rate is ignored.
							return i;
						}
					}
				}

				return 0;
			}
		}

        /// <summary>
        /// Levels 0 to 4 map to shrinking distances, for example level 2 gives 40; any other level
        /// gives -1.
        /// </summary>
        public static float GetShadowDistanceForLevel(int level)
        {
            if (level == 0)
            {
                return 100f;
            }
            if (level == 1)
            {
                return 60f;
            }
            if (level == 2)
            {
                return 40f;
            }
            if (level == 3)
            {
                return 15f;
            }
            if (level == 4)
            {
                return 0f;
            }
			return -1f;
        }

        /// <summary>
        /// Buckets a level into 0 to 3, for example 0 or 1 gives 0, 2 gives 1, 3 gives 2 and 4 or
        /// more gives 3.
        /// </summary>
        public static int GetShadowQualityForLevel(int qualityLevel)
        {
            if (qualityLevel < 2)
            {
                return 0;
            }
            if (qualityLevel < 3)
            {
                return 1;
            }
            if (qualityLevel < 4)
            {
                return 2;
            }
            return 3;
        }


        public static void SetShadowLevel(int level)
        {
            QualitySettings.shadowDistance = GetShadowDistanceForLevel(level);
			// Levels outside 0 to 4 match no case, so only the distance above is written.
			switch (level)
			{
				case 0:
					QualitySettings.shadows = ShadowQuality.All;
					QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
					QualitySettings.shadowProjection = ShadowProjection.StableFit;
					QualitySettings.shadowNearPlaneOffset = 2f;
					QualitySettings.shadowCascades = 4;
					break;
				case 1:
					QualitySettings.shadows = ShadowQuality.All;
					QualitySettings.shadowResolution = ShadowResolution.High;
					QualitySettings.shadowProjection = ShadowProjection.StableFit;
					QualitySettings.shadowNearPlaneOffset = 2f;
					QualitySettings.shadowCascades = 2;
					break;
				case 2:
					QualitySettings.shadows = ShadowQuality.All;
					QualitySettings.shadowResolution = ShadowResolution.Medium;
					QualitySettings.shadowProjection = ShadowProjection.StableFit;
					QualitySettings.shadowNearPlaneOffset = 2f;
					QualitySettings.shadowCascades = 2;
					break;
				case 3:
					QualitySettings.shadows = ShadowQuality.HardOnly;
					QualitySettings.shadowResolution = ShadowResolution.Low;
					QualitySettings.shadowProjection = ShadowProjection.StableFit;
					QualitySettings.shadowNearPlaneOffset = 2f;
					QualitySettings.shadowCascades = 0;
					break;
				case 4:
					QualitySettings.shadows = ShadowQuality.Disable;
					QualitySettings.shadowResolution = ShadowResolution.Low;
					QualitySettings.shadowProjection = ShadowProjection.StableFit;
					QualitySettings.shadowNearPlaneOffset = 0f;
					QualitySettings.shadowCascades = 0;
					break;
			}

		}


		/// <summary>
		/// Returns true only for an exact width and height match against SupportedResolutions; the
		/// aspect ratio is never computed.
		/// </summary>
		public static bool isWidescreen(Resolution resolution)
		{
			for (int i = 0; i < SupportedResolutions.Length; i++)
			{
				if (SupportedResolutions[i].width == resolution.width
					&& SupportedResolutions[i].height == resolution.height)
				{
					return true;
				}
			}

			return false;
		}


		public static IList<Resolution> ResolutionOptions
		{
			get
			{
				// Built on first access only, so later changes to Screen.resolutions are not seen.
				if (_resolutionOptions == null)
				{
					Resolution[] resolutions = Screen.resolutions;
					_resolutionOptions = new List<Resolution>();

					List<string> tempStrings = new List<string>();

					for (int i = 0; i < resolutions.Length; i++)
					{
						string res = resolutions[i].width + " X " + resolutions[i].height;
						// Sizes listed with several refresh rates are kept once, with the refresh
						// rate of the first entry in Screen.resolutions order.
						if (!tempStrings.Contains(res))
						{
							_resolutionOptions.Add(new Resolution()
							{ width = resolutions[i].width, height = resolutions[i].height, refreshRate = resolutions[i].refreshRate });
							tempStrings.Add(res);
						}
					}

					// Callers get a read-only view, so they cannot change the shared cached list.
					_resolutionOptionsReadOnly = _resolutionOptions.AsReadOnly();
				}

				return _resolutionOptionsReadOnly;
			}
		}

		public static string[] ResolutionNames
		{
			get
			{
				// Rebuilt on every access; entry i names ResolutionOptions[i], so the indices a
				// menu uses match SetResolution.
				string[] resolutionNames = new string[ResolutionOptions.Count];

				for (int i = 0; i < ResolutionOptions.Count; i++)
				{
					resolutionNames[i] = ResolutionOptions[i].width + " X " + ResolutionOptions[i].height;
				}

				return resolutionNames;
			}
		}

		public static string[] GraphicsQualityNames
		{
			get
			{
				string[] qualityNames = QualitySettings.names;

				// Upper-cases each quality name; the index still matches the level passed to
				// SetOverallQualityLevel.
				for (int i = 0; i < qualityNames.Length; i++)
				{
					qualityNames[i] = QualitySettings.names[i].ToUpper();
				}

				return qualityNames;
			}
		}

    }
}
