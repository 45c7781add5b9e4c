/*
 * Registers text commands with the in-game debug console and implements each one as a static
 * handler that receives the typed words, with element 0 holding the command word and later
 * elements holding arguments. Most handlers flip or set a static flag on another class and echo
 * the new value to the console or to DrarenixImportantLog. Others search the loaded scenes for
 * cameras, lights, renderers or named objects and then change, batch or destroy them. A few start
 * coroutines that wait in real time between steps. AddDebugFuctions must run before any command
 * works. The map-parts root, the outlines root and the heavy-logging default are looked up lazily
 * and cached in static fields.
 */
#define RETROLOG
#define PBRLOG

using System.Collections;
using System.Collections.Generic;
using Articy.Unity;
using UnityEngine;
using Articy.Unity.Interfaces;
using Articy;
using Articy.Unity.Internationalization;
using Articy.Unity.ObjectDatabase;
using TalvaTix.UI;
using Debug = UnityEngine.Debug;
using TalvaTix.FSM;
using System;
using TalvaTix.SaveData;
using Apex.AI;
using UnityEngine.AI;
using System.Diagnostics;
using System.Linq;
using VoxelBusters.NativePlugins;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

namespace TalvaTix.Utilities
{
    public static class MendelDebug
    {
		/// <summary>
		/// Collects the text that CollectLog appends. StopLogCollection sets it back to null, and
		/// TrySendLogData sends whatever text it holds.
		/// </summary>
		public static StringBuilder logCollector = null;

        /// <summary>
        /// Many commands get a long name and a short alias bound to the same handler, so both words
        /// behave identically. The handler is always called with the whole split line, with the
        /// command word itself at index 0.
        /// </summary>
        public static void AddDebugFuctions()
        {
            MendelTools.DebugConsole.AddCommand("timescale", SetTimeScale);
            MendelTools.DebugConsole.AddCommand("t", SetTimeScale);

            MendelTools.DebugConsole.AddCommand("quality", SetQualitySetting);
            MendelTools.DebugConsole.AddCommand("q", SetQualitySetting);

            MendelTools.DebugConsole.AddCommand("vsync", SetVSYNC);
            MendelTools.DebugConsole.AddCommand("targframerate", SetTargetFrameRate);
            MendelTools.DebugConsole.AddCommand("tf", SetTargetFrameRate);

            MendelTools.DebugConsole.AddCommand("ka", KillAmandaViewEffects);
            MendelTools.DebugConsole.AddCommand("km", KillMapViewEffs);

            MendelTools.DebugConsole.AddCommand("rendscale", SetRenderingScale);
            MendelTools.DebugConsole.AddCommand("rs", SetRenderingScale);

            MendelTools.DebugConsole.AddCommand("killcameffs", KillSecCamEffs);
            MendelTools.DebugConsole.AddCommand("kc", KillSecCamEffs);

            MendelTools.DebugConsole.AddCommand("fps", GiveFPSMeter);
            MendelTools.DebugConsole.AddCommand("fpsview", ToggleDebugFPSViewer);
            MendelTools.DebugConsole.AddCommand("bpm", ToggleBPMViz);
            MendelTools.DebugConsole.AddCommand("bpme", ToggleBPMExtra);

			MendelTools.DebugConsole.AddCommand("batch", TryBatchGraphicsRoots);

			MendelTools.DebugConsole.AddCommand("lights", ToggleAllLights);
			MendelTools.DebugConsole.AddCommand("l", ToggleAllLights);

            MendelTools.DebugConsole.AddCommand("bl", BatchAndKillLights);

            MendelTools.DebugConsole.AddCommand("freecam", TryToggleAltFreeCam);
            MendelTools.DebugConsole.AddCommand("fc", TryToggleAltFreeCam);

            MendelTools.DebugConsole.AddCommand("layr", TryToggleCamLayers);

            MendelTools.DebugConsole.AddCommand("ui", TryToggleUI);

			MendelTools.DebugConsole.AddCommand("addlight", TryAddLight);
			MendelTools.DebugConsole.AddCommand("al", TryAddLight);

            MendelTools.DebugConsole.AddCommand("navmode", ToggleNavMode);
            MendelTools.DebugConsole.AddCommand("nm", ToggleNavMode);

            MendelTools.DebugConsole.AddCommand("tailcam", SetTailCam);
            MendelTools.DebugConsole.AddCommand("tc", SetTailCam);

            MendelTools.DebugConsole.AddCommand("nukesaves", NukeSaves);
            MendelTools.DebugConsole.AddCommand("ns", NukeSaves);

			MendelTools.DebugConsole.AddCommand("mg", RemoveMapGuff);

			MendelTools.DebugConsole.AddCommand("og", RemoveOtherGuff);

            MendelTools.DebugConsole.AddCommand("ovc", OutlinesToggleVertexColor);
            MendelTools.DebugConsole.AddCommand("mvc", MTZToggleVertexColor);
            MendelTools.DebugConsole.AddCommand("vc", AllToggleVertexColor);

            MendelTools.DebugConsole.AddCommand("fp", ToggleHidingSpotFindPerfDebug);

            MendelTools.DebugConsole.AddCommand("kp", KillProbings);

            MendelTools.DebugConsole.AddCommand("rm", ReplaceNiceMeshMaterials);

            MendelTools.DebugConsole.AddCommand("ol", ToggleExistingOutlines);

            MendelTools.DebugConsole.AddCommand("ml", ToggleMapPartsRoot);

            MendelTools.DebugConsole.AddCommand("all", ToggleMapAndOutlineRoots);

            MendelTools.DebugConsole.AddCommand("os", RunStaticBatchOnOutLines);

            MendelTools.DebugConsole.AddCommand("ms", RunStaticBatchMapParts);

            MendelTools.DebugConsole.AddCommand("as", RunStaticBatchMapAndOutLines);

            MendelTools.DebugConsole.AddCommand("mf", MakeFixedUpdatesSlowDownDebugger);

            MendelTools.DebugConsole.AddCommand("gd", ToggleGrainDisabling);

            MendelTools.DebugConsole.AddCommand("hlog", ToggleHeavyLogging);

            MendelTools.DebugConsole.AddCommand("tgr", ToggleGraphicsRoots);

            MendelTools.DebugConsole.AddCommand("tgro", ToggleOnlyClosestGraphicsRootOn);
            MendelTools.DebugConsole.AddCommand("tgroa", ToggleAutoTGRO);

            MendelTools.DebugConsole.AddCommand("camc", ForceExtraCamsOff);

            MendelTools.DebugConsole.AddCommand("occ", ToggleOcclusionCulling);

            MendelTools.DebugConsole.AddCommand("rpath", EnableOverrideRenderingPath);
            MendelTools.DebugConsole.AddCommand("rp", EnableOverrideRenderingPath);

            MendelTools.DebugConsole.AddCommand("crp", CycleOverridingRenderingPath);

            MendelTools.DebugConsole.AddCommand("vlog", ToggleVisibleLogging);
            MendelTools.DebugConsole.AddCommand("sl", ToggleLoggingStackTraces);

            MendelTools.DebugConsole.AddCommand("killm", KillAllButCurrCamAndGraphics);

            MendelTools.DebugConsole.AddCommand("stopdyn", KillRTConvertor);
            MendelTools.DebugConsole.AddCommand("dd", ToggleDirecDrawScaledRTs);

            // uic and ssb share one handler, so each of them flips the same flag and cancels the
            // other's effect.
            MendelTools.DebugConsole.AddCommand("uic", TryConvertUIFromCamToOverlay);
            MendelTools.DebugConsole.AddCommand("ssb", TryConvertUIFromCamToOverlay);

            MendelTools.DebugConsole.AddCommand("fsopt", ForceMapScreenEffectsOpt);

            MendelTools.DebugConsole.AddCommand("pl", SetPixelLightCount);
            MendelTools.DebugConsole.AddCommand("pll", StartBrowsePixelLightCounts);

			MendelTools.DebugConsole.AddCommand("tcs", TestCameraSceneLimits);

            MendelTools.DebugConsole.AddCommand("lcd", TestLayerCullDistances);

            // ma takes a numeric character type; aref flips a persistent flag and then runs ma
            // with the special value 100.
            MendelTools.DebugConsole.AddCommand("ma", SetAllActorAnimationVariants);
            MendelTools.DebugConsole.AddCommand("aref", AlwaysSetAllActorAnimationVariantsToRef);

            MendelTools.DebugConsole.AddCommand("sad", ToggleSaveApplyingDebug);

            // rl starts recording log output, and dil posts the device info together with the
            // recorded log tail.
            MendelTools.DebugConsole.AddCommand("rl", StartRecordLog);
            MendelTools.DebugConsole.AddCommand("dil", TrySendDeviceInfoAndLogTail);

			MendelTools.DebugConsole.AddCommand("uiscale", ToggleUIScale);
			MendelTools.DebugConsole.AddCommand("uis", ToggleUIScale);
			MendelTools.DebugConsole.AddCommand("edis", ToggleEffectDisabling);

			MendelTools.DebugConsole.AddCommand("ach", TryGiveAchi);
			MendelTools.DebugConsole.AddCommand("gid", SetOverrideGooglePlayServicesID);
			MendelTools.DebugConsole.AddCommand("dgs", DumpGlobalGameSettings);

			MendelTools.DebugConsole.AddCommand("saac", SetAnalyticsAllowCheating);

			MendelTools.DebugConsole.AddCommand("dag", SetShowDebugAchiNotifications);

			MendelTools.DebugConsole.AddCommand("stq", SetTextureQuality);

			MendelTools.DebugConsole.AddCommand("stae", SendTestAnalyticsEvent);
			MendelTools.DebugConsole.AddCommand("ta", ToggleAnalytics);

			MendelTools.DebugConsole.AddCommand("dn", ToggleDebugNav);

			MendelTools.DebugConsole.AddCommand("dl", DebugLocale);

			MendelTools.DebugConsole.AddCommand("sel", DebugSetLocale);

			MendelTools.DebugConsole.AddCommand("pwrt", TogglePreWarmCamsToTempRT);

			MendelTools.DebugConsole.AddCommand("fcm", ToggleMonitorPartialFreeCam);

			MendelTools.DebugConsole.AddCommand("completelab", TryTriggerLABCompletion);
			MendelTools.DebugConsole.AddCommand("clab", TryTriggerLABCompletion);

			MendelTools.DebugConsole.AddCommand("disablexeno", DisableXeno);
			MendelTools.DebugConsole.AddCommand("dx", DisableXeno);

            MendelTools.DebugConsole.AddCommand("drthal", ToggleDrtGenHaldin);
            MendelTools.DebugConsole.AddCommand("drtamf", ToggleDrtcGenAmandFrames);

            MendelTools.DebugConsole.AddCommand("trt", ToggleUseGetTemporaryInDRTC);

            MendelTools.DebugConsole.AddCommand("cpf", SetCameraPreWarmFrameWait);

            MendelTools.DebugConsole.AddCommand("cpw", ToggleCameraPreWarmRequireInteraction);

			MendelTools.DebugConsole.AddCommand("spwr", ToggleDoShaderPreWarming);
			MendelTools.DebugConsole.AddCommand("coss", ToggleOriginalCamerasStateToSetWhilePreWarming);
			MendelTools.DebugConsole.AddCommand("scw", TogglePreWarmingSpecialCinematicCameras);

			MendelTools.DebugConsole.AddCommand("tad", ToggleDisablingStuffOnAmazonDevices);
			MendelTools.DebugConsole.AddCommand("tado", ToggleDisablingStuffOnOverrideAlways);

			MendelTools.DebugConsole.AddCommand("rocp", ToggleDoRunTimeOptAndCamPreWarmInOtherOrder);

			MendelTools.DebugConsole.AddCommand("prof", ToggleUnityProfiler);

			MendelTools.DebugConsole.AddCommand("rdia", TryPlayARandomDialog);
			// dia and playdialog both expect a dialog technical name as the second word.
			MendelTools.DebugConsole.AddCommand("dia", TryPlayADialog);
			MendelTools.DebugConsole.AddCommand("playdialog", TryPlayADialog);

			MendelTools.DebugConsole.AddCommand("pmu", PrintMemoryUse);

            MendelTools.DebugConsole.AddCommand("amandaAttack", TryTriggerAmandaAttack);
            MendelTools.DebugConsole.AddCommand("aa", TryTriggerAmandaAttack);
			MendelTools.DebugConsole.AddCommand("taa", TryTriggerSlomoAmandaAttack);

			MendelTools.DebugConsole.AddCommand("shri", ToggleShareImage);
			MendelTools.DebugConsole.AddCommand("shrt", ToggleShareText);

			MendelTools.DebugConsole.AddCommand("ism", SetImageShareMode);

			MendelTools.DebugConsole.AddCommand("fss", ToggleDoFakeScreenShot);

			MendelTools.DebugConsole.AddCommand("acm", ToggleUseAlternateShareScrenCaptureMethod);

			MendelTools.DebugConsole.AddCommand("thg", ToggleHackGoogleLicense);
			MendelTools.DebugConsole.AddCommand("ths", ToggleAlwaysGoToHighScoresAfterDebfrief);

			MendelTools.DebugConsole.AddCommand("lcv", TryForceLevelCompleteViewOpen);
			MendelTools.DebugConsole.AddCommand("lcvf", TryForceLevelCompleteViewOpenFinalLevel);
			MendelTools.DebugConsole.AddCommand("genuine", DebugCheckGenuine);

			MendelTools.DebugConsole.AddCommand("res", TryGoToResults);

			MendelTools.DebugConsole.AddCommand("lbf", CauseAllLeaderBoardGetsToFail);

			MendelTools.DebugConsole.AddCommand("hc", ForceSetHC);

			MendelTools.DebugConsole.AddCommand("gsm", ToggleOverrideGameServiceMenuUse);

			MendelTools.DebugConsole.AddCommand("adaptres", ToggleExperimentalAdaptiveResolution);
			MendelTools.DebugConsole.AddCommand("ar", ToggleExperimentalAdaptiveResolution);

			MendelTools.DebugConsole.AddCommand("ssgd", SetScoreGetDelay);

			MendelTools.DebugConsole.AddCommand("ugs", TryUnloadGraphicsScenesNow);

			MendelTools.DebugConsole.AddCommand("tugs", ToggleTryUnloadGraphicsScenesBeforeScoreScreen);

			MendelTools.DebugConsole.AddCommand("detailedaidebug", DetailedAIDebug);

            MendelTools.DebugConsole.AddCommand("dsave10sec", ToggleDSaveEveryTenSeconds);

        }

		/// <summary>
		/// Flips the flag that LevelCompleteView reads and logs the resulting value for 5 seconds
		/// without a stack trace, the same pattern most toggles below follow.
		/// </summary>
		static void ToggleTryUnloadGraphicsScenesBeforeScoreScreen( string[] values )
		{
			LevelCompleteView.doTryUnloadGraphicsScenesBeforeGoingToScoreScreen = 
                !LevelCompleteView.doTryUnloadGraphicsScenesBeforeGoingToScoreScreen;
            DrarenixImportantLog.Log("LevelCompleteView.doTryUnloadGraphicsScenesBeforeGoingToScoreScreen:" +
			 LevelCompleteView.doTryUnloadGraphicsScenesBeforeGoingToScoreScreen, 5.0f, false );
		}
		static void TryUnloadGraphicsScenesNow(string[] values )
		{
			MendelTools.SceneLoader.UnloadGraphicsScenes();
		}
		/// <summary>
		/// Requires a second word. If the word is missing or isn't a number, float.Parse throws and
		/// the delay is left unchanged. For example, "ssgd 2.5" sets the delay to 2.5.
		/// </summary>
		static void SetScoreGetDelay(string[] values)
		{
			float ofSecs= float.Parse( values[1] );
			PostThenGetScoresDelayDebugger.afterPostToGetDelayTouse = ofSecs;
		}
		/// <summary>
		/// After the flip, DecideRenderScale runs immediately so the render scale is recomputed
		/// with the new adaptive-resolution state.
		/// </summary>
		static void ToggleExperimentalAdaptiveResolution(string[] values)
		{
			MendelAdaptiveRenderResolutionManager.inUse = !MendelAdaptiveRenderResolutionManager.inUse;
			MendelTools.DebugConsole.AddMessage("MendelAdaptiveRenderResolutionManager in use:" + MendelAdaptiveRenderResolutionManager.inUse );

			DirectRenderCameraToRenderTexConvertor.DecideRenderScale();
		}
		/// <summary>
		/// Any extra word turns the override off. A bare call turns the override on and inverts the
		/// forced value, so repeated bare calls alternate the forced value between true and false.
		/// Both fields are logged afterwards in either case.
		/// </summary>
		static void ToggleOverrideGameServiceMenuUse(string[] values)
		{
			if (values.Length > 1 )
			{
				GameSettingsMenuView.overrideUseLBAchiMenu = false;
			}
			else
			{
				GameSettingsMenuView.overrideUseLBAchiMenu = true;
				GameSettingsMenuView.overrideUseLBAchiMenuValue = 
					!GameSettingsMenuView.overrideUseLBAchiMenuValue;
			}
			DrarenixImportantLog.Log("GameSettingsMenuView.overrideUseLBAchiMenu:" + 
				GameSettingsMenuView.overrideUseLBAchiMenu, 5.0f, false );
			
			DrarenixImportantLog.Log("GameSettingsMenuView.overrideUseLBAchiMenuValue:" + 
			GameSettingsMenuView.overrideUseLBAchiMenuValue, 5.0f, false );
		}
		/// <summary>
		/// Passes the negation of the current HardcoreMode, so each call flips it, and then logs
		/// the value the session reports afterwards.
		/// </summary>
		static void ForceSetHC(string[] values)
		{
			MendelTools.PlaySession.SetHardcoreModeEnabled( !MendelTools.PlaySession.HardcoreMode );

			DrarenixImportantLog.Log("MendelTools.PlaySession.HardcoreMode:" + MendelTools.PlaySession.HardcoreMode, 5.0f, false );
		}
		static void CauseAllLeaderBoardGetsToFail(string[] values)
		{
			MendelLeaderBoardHandler.debugCauseAllBoardGetsToFail = !MendelLeaderBoardHandler.debugCauseAllBoardGetsToFail;

			DrarenixImportantLog.Log("MendelLeaderBoardHandler.debugCauseAllBoardGetsToFail:" + 
			MendelLeaderBoardHandler.debugCauseAllBoardGetsToFail, 5.0f, false ); 
		}
		/// <summary>
		/// With any argument, hardcore mode is first enabled and seven completion times are
		/// appended. The session is set back to unstarted only if it is in progress. The results
		/// scene is requested only when the scene loader is idle, so during a load the command does
		/// nothing beyond the session reset.
		/// </summary>
		static void TryGoToResults(string[] values)
		{
			if ( values.Length > 1 )
			{
				MendelTools.PlaySession.SetHardcoreModeEnabled( true );
				// Random.value lies in [0, 1], so each of the seven fake times lies between 0 and
				// 100.
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( UnityEngine.Random.value * 100.0f );
			}

			if ( MendelTools.PlaySession.CurrentState ==
			PlaySessionState.InProgress )
			{
				MendelTools.PlaySession.SetUnstarted();
			}
			
			if (MendelTools.SceneLoader.State == TalvaTix.SceneLoader.SceneLoaderState.Idle)
            {
                MendelTools.SceneLoader.LoadLevel(GlobalGameSettings.Resource.LevelFlow.ResultsScene);
            }
		}
		/// <summary>
		/// Logs both the availability of the genuine check and its result, because
		/// Application.genuine only carries meaning where genuineCheckAvailable is true.
		/// </summary>
		static void DebugCheckGenuine(string[] values)
		{
			DrarenixImportantLog.Log("Application.genuineCheckAvailable:" + 
				Application.genuineCheckAvailable, 5.0f, false );
			
			DrarenixImportantLog.Log("Application.genuine:" + 
			Application.genuine, 5.0f, false );
		}
		/// <summary>
		/// Appends inLevIndex fake times, each between 420 and 480, so the tracker holds one time
		/// per earlier level. It then sets the current level to MainCampaign[inLevIndex] from the
		/// DefaultLevelFlow resource and shows the first LevelCompleteView found. For example,
		/// index 2 adds two times and picks the third campaign entry. First() throws if no
		/// LevelCompleteView exists.
		/// </summary>
		static void HackSelfToEndScreenOf(int inLevIndex)
		{
			for ( int i = 0; i < inLevIndex; i++ )
			{
				MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Add( 420.0f +  UnityEngine.Random.value * 60.0f );
			}
			GameInstance.Current.CurrentLevel = Resources.Load<LevelFlowData>( "DefaultLevelFlow" ).MainCampaign[inLevIndex];
			FindUtilities.FindComponentsOfType<LevelCompleteView>(-1).First().Show();
		}
		/// <summary>
		/// Opens the completion view as if the campaign entry at index 2 had just been finished.
		/// </summary>
		static void TryForceLevelCompleteViewOpen(string[] values)
		{
			HackSelfToEndScreenOf(2);	
		}
		/// <summary>
		/// Uses campaign index 5, so MainCampaign must hold at least six entries or the indexer
		/// throws.
		/// </summary>
		static void TryForceLevelCompleteViewOpenFinalLevel(string[] values)
		{
			HackSelfToEndScreenOf(5);
		}
		static void ToggleAlwaysGoToHighScoresAfterDebfrief(string[] values)
		{
			LevelCompleteScoreView.alwaysGoToHighScoresAfterDebrief = 
				!LevelCompleteScoreView.alwaysGoToHighScoresAfterDebrief;
		 	MendelTools.DebugConsole.AddMessage("alwaysGoToHighScoresAfterDebrief " + 
			 LevelCompleteScoreView.alwaysGoToHighScoresAfterDebrief);
		}
		/// <summary>
		/// Only logs DISABLED and changes no state.
		/// </summary>
		static void ToggleHackGoogleLicense(string[] values)
		{
			DrarenixImportantLog.Log("DISABLED!", 5.0f, false);
		}
		static void ToggleUseAlternateShareScrenCaptureMethod(string[] values)
		{
			LevelCompleteSocialStuffHandler.doUseAlternateCaptureMethod = 
				!LevelCompleteSocialStuffHandler.doUseAlternateCaptureMethod;
			
			DrarenixImportantLog.Log("LevelCompleteSocialStuffHandler.doUseAlternateCaptureMethod:" + 
				LevelCompleteSocialStuffHandler.doUseAlternateCaptureMethod, 5.0f, false );
		}
		static void ToggleDoFakeScreenShot(string[] values)
		{
			LevelCompleteSocialStuffHandler.doFakeScreenshotImage = 
                !LevelCompleteSocialStuffHandler.doFakeScreenshotImage;
			
			DrarenixImportantLog.Log("LevelCompleteSocialStuffHandler.doFakeScreenshotImage:" + 
				LevelCompleteSocialStuffHandler.doFakeScreenshotImage, 5.0f, false );
		}
		
		/// <summary>
		/// The parsed integer is cast straight to the enum. C# accepts any integer in such a cast,
		/// so a number without a named member is stored and logged as that bare number.
		/// </summary>
		static void SetImageShareMode(string[] values)
		{
			int intToUse = int.Parse( values[1] );
			LevelCompleteSocialStuffHandler.imgAttachMode = 
				(LevelCompleteSocialStuffHandler.ForSharingImageAttachMode)intToUse;

				DrarenixImportantLog.Log("LevelCompleteSocialStuffHandler.imgAttachMode:" + 
				LevelCompleteSocialStuffHandler.imgAttachMode, 5.0f, false );
		}
		static void ToggleShareText(string[] values)
		{
			LevelCompleteSocialStuffHandler.doAttachText = !LevelCompleteSocialStuffHandler.doAttachText;

			DrarenixImportantLog.Log("LevelCompleteSocialStuffHandler.doAttachText:" + 
				LevelCompleteSocialStuffHandler.doAttachText, 5.0f, false );
		}
		static void ToggleShareImage(string[] values)
		{
			LevelCompleteSocialStuffHandler.doAttachImage = !LevelCompleteSocialStuffHandler.doAttachImage;

			DrarenixImportantLog.Log("LevelCompleteSocialStuffHandler.doAttachImage:" + 
				LevelCompleteSocialStuffHandler.doAttachImage, 5.0f, false );
		}
		/// <summary>
		/// Sets the time scale to 0.2 before triggering, and it stays at 0.2 afterwards until the t
		/// or timescale command changes it.
		/// </summary>
		static void TryTriggerSlomoAmandaAttack(string[] values)
		{
			Time.timeScale = 0.2f;
			TryTriggerAmandaAttack( values );
		}
        /// <summary>
        /// The optional second word picks which matching object to trigger and defaults to 0.
        /// FindObjectsOfType returns only active objects, and the index refers to their position in
        /// the printed list. An index past the end throws before anything is triggered.
        /// </summary>
        static void TryTriggerAmandaAttack(string[] values)
        {
			int attackToTriggerIndex = 0;

			if ( values.Length > 1 )
			{
				attackToTriggerIndex = int.Parse(values[1]);
			}
			MendelTools.DebugConsole.AddMessage("TryTriggerAmandaAttack " + attackToTriggerIndex );

            List<GameObject> allAmAttacks = GameObject.FindObjectsOfType<GameObject>().Where(
                x => x.name.StartsWith("XenoAttacksAmanda")).ToList();

            MendelTools.DebugConsole.AddMessage("Level " + GameInstance.Current.CurrentLevel + " has " + allAmAttacks.Count + " amanda attacks:" );
            foreach (GameObject go in allAmAttacks)
            {
                MendelTools.DebugConsole.AddMessage("\t" + DrarenixMendelUtils.GetHieararchyPath(go));
            }
			MendelTools.DebugConsole.AddMessage(" ");
			// The Triggerable is taken from the same object as the SetPlayableDirectorAction found
			// under the chosen attack, not from the attack root itself.
			GameObject go0 = allAmAttacks[attackToTriggerIndex];
			var psda = go0.GetComponentInChildren<SetPlayableDirectorAction>();
			var trg = psda.GetComponent<Triggerable>();

			MendelTools.DebugConsole.AddMessage("Attempting to trigger amanda attack:" + DrarenixMendelUtils.GetHieararchyPath( go0 ) );
			MendelTools.DebugConsole.AddMessage(go0.name);
			trg.Trigger();

			// A new AmandaAttackDebugger object is created on each call and is pointed at the
			// attack that was just triggered.
			AmandaAttackDebugger debugr = (new GameObject("AmandaAttackDebugger") ).AddComponent<AmandaAttackDebugger>();
			debugr.targetAttack = go0;
		}

		/// <summary>
		/// Padding the memory report with newlines keeps it apart from the surrounding console
		/// messages.
		/// </summary>
		static void PrintMemoryUse(string[] values)
		{
			string strOut = DrarenixMendelUtils.GetMemoryUseStr();
			strOut = "\n" + strOut + "\n";
			MendelTools.DebugConsole.AddMessage( strOut );
		}
		/// <summary>
		/// The first message shows the value being requested, and the second reads the property
		/// back, so together they show whether the assignment took effect.
		/// </summary>
		static void ToggleUnityProfiler(string[] values)
		{
			MendelTools.DebugConsole.AddMessage("trying to set Profiler.enabled: to " + 
				!UnityEngine.Profiling.Profiler.enabled );
			UnityEngine.Profiling.Profiler.enabled = !UnityEngine.Profiling.Profiler.enabled;
			MendelTools.DebugConsole.AddMessage("Profiler.enabled: " + UnityEngine.Profiling.Profiler.enabled);
		}
		/// <summary>
		/// Flips the order in which GameInstance runs the runtime optimisation and the camera
		/// pre-warm.
		/// </summary>
		static void ToggleDoRunTimeOptAndCamPreWarmInOtherOrder(string[] values)
		{
			GameInstance.doRunOptFirstThenCameraPreWarm = !GameInstance.doRunOptFirstThenCameraPreWarm;
			MendelTools.DebugConsole.AddMessage("doRunOptFirstThenCameraPreWarm:" 
				+ GameInstance.doRunOptFirstThenCameraPreWarm);
		}
		/// <summary>
		/// Flips the override switch on DisableStuffOnSpecificDevices. This switch is independent
		/// of the device-specific switch that tad toggles.
		/// </summary>
		static void ToggleDisablingStuffOnOverrideAlways(string[] values)
		{
			DisableStuffOnSpecificDevices.overrideAlwaysReturnTrue = 
                !DisableStuffOnSpecificDevices.overrideAlwaysReturnTrue;
			MendelTools.DebugConsole.AddMessage("DisableStuffOnSpecificDevices.overrideAlwaysReturnTrue:" 
				+ DisableStuffOnSpecificDevices.overrideAlwaysReturnTrue);
		}
		static void ToggleDisablingStuffOnAmazonDevices(string[] values)
		{
			DisableStuffOnSpecificDevices.disablingOnAmazonDevicesEnabled =
                !DisableStuffOnSpecificDevices.disablingOnAmazonDevicesEnabled;
			MendelTools.DebugConsole.AddMessage("DisableStuffOnSpecificDevices.disablingOnAmazonDevicesEnabled:" 
				+ DisableStuffOnSpecificDevices.disablingOnAmazonDevicesEnabled);
		}
		static void TogglePreWarmingSpecialCinematicCameras(string[] values)
		{
			DrarenixRuntimeOptimizer.preWarmSpecialCinematicCamerasToo = !DrarenixRuntimeOptimizer.preWarmSpecialCinematicCamerasToo;
			MendelTools.DebugConsole.AddMessage("preWarmSpecialCinematicCamerasToo:" 
				+ DrarenixRuntimeOptimizer.preWarmSpecialCinematicCamerasToo);
		}
		static void ToggleOriginalCamerasStateToSetWhilePreWarming(string[] values)
		{
			DrarenixRuntimeOptimizer.setCamerasToOriginalActiveStateWhilePrewarming =
                !DrarenixRuntimeOptimizer.setCamerasToOriginalActiveStateWhilePrewarming;
			MendelTools.DebugConsole.AddMessage("setCamerasToOriginalActiveStateWhilePrewarming:" 
			+ DrarenixRuntimeOptimizer.setCamerasToOriginalActiveStateWhilePrewarming);
		}
		static void ToggleDoShaderPreWarming(string[] values)
		{
			DrarenixRuntimeOptimizer.doPreWarmShadersWhileLoading = !DrarenixRuntimeOptimizer.doPreWarmShadersWhileLoading;
			MendelTools.DebugConsole.AddMessage("doPreWarmShadersWhileLoading:" + 
				DrarenixRuntimeOptimizer.doPreWarmShadersWhileLoading );
		}
		static void ToggleCameraPreWarmRequireInteraction(string[] values)
		{
			DrarenixRuntimeOptimizer.debugCameraPreWarmRequireInteraction = !DrarenixRuntimeOptimizer.debugCameraPreWarmRequireInteraction;
			MendelTools.DebugConsole.AddMessage("debugCameraPreWarmRequireInteraction:" 
				+ DrarenixRuntimeOptimizer.debugCameraPreWarmRequireInteraction);
		}
		/// <summary>
		/// Expects an integer second word, for example "cpf 3". A missing word or a non-number
		/// throws before the field changes.
		/// </summary>
		static void SetCameraPreWarmFrameWait(string[] values)
		{
			int intToUse = int.Parse(values[1]);//expect int
			DrarenixRuntimeOptimizer.framesToWaitBetweenCamPrewarmOps = intToUse;
			MendelTools.DebugConsole.AddMessage("framesToWaitBetweenCamPrewarmOps:" 
				+ DrarenixRuntimeOptimizer.framesToWaitBetweenCamPrewarmOps );
		}
		/// <summary>
		/// Like ar, this re-runs DecideRenderScale straight after the flip so the new
		/// temporary-texture choice is applied at once.
		/// </summary>
		static void ToggleUseGetTemporaryInDRTC(string[] values)
		{
			DirectRenderCameraToRenderTexConvertor.useGetTemporaryRTs = 
                !DirectRenderCameraToRenderTexConvertor.useGetTemporaryRTs;
			
            MendelTools.DebugConsole.AddMessage("DirectRendRTBlitter.useGetTemporaryRTs:" +
                DirectRenderCameraToRenderTexConvertor.useGetTemporaryRTs);

			DirectRenderCameraToRenderTexConvertor.DecideRenderScale();
		}
        static void ToggleDrtcGenAmandFrames(string[] values)
        {
            DrarenixRuntimeOptimizer.dontAddDrtcToAmandaFramesCam = !DrarenixRuntimeOptimizer.dontAddDrtcToAmandaFramesCam;
            MendelTools.DebugConsole.AddMessage("dontAddDrtcToAmandaFramesCam:" + 
				DrarenixRuntimeOptimizer.dontAddDrtcToAmandaFramesCam);
        }
		static void ToggleDrtGenHaldin(string[] values)
        {
            DrarenixRuntimeOptimizer.dontAddDrtcToHaldinCam = !DrarenixRuntimeOptimizer.dontAddDrtcToHaldinCam;
            MendelTools.DebugConsole.AddMessage("dontAddDrtcToHaldinCam:" + 
				DrarenixRuntimeOptimizer.dontAddDrtcToHaldinCam);
        }
		/// <summary>
		/// GameObject.Find only sees active objects, so the object is moved 10000 units along world
		/// x before it is deactivated. Once it is inactive, later calls to this command can no
		/// longer find it by name.
		/// </summary>
		static void DisableXeno(string[] values)
		{
			GameObject.Find("Xenomorph").transform.position = Vector3.right * 10000.0f;
			GameObject.Find("Xenomorph").SetActive( false );
			MendelTools.DebugConsole.AddMessage("Xenomorph should now be disabled and moved off-map. Teleports " +
			" might mess this up though");
		}
		/// <summary>
		/// Passes the second word through unchanged as the dialog's technical name.
		/// </summary>
		static void TryPlayADialog(string[] values)
		{
			HackyPlayDialogByTechnicalName( values[1] );	
		}
		/// <summary>
		/// Position in dialogNamesCached that the next rdia call plays. Each call advances it by
		/// one.
		/// </summary>
		public static int randDialogCounter = 0;
		/// <summary>
		/// Filled once, on the first rdia call, and reused for the rest of the run.
		/// </summary>
		static List<string> dialogNamesCached = new List<string>();
		/// <summary>
		/// The first call scans every Articy object whose technical name contains "Dlg", caches the
		/// names and reports how long the scan took. Later calls skip the scan. Successive calls
		/// play the cached names one after another in database order.
		/// </summary>
		static void TryPlayARandomDialog(string[] values)
		{
			if ( dialogNamesCached.Count == 0 )
			{
				Stopwatch stpWatch = Stopwatch.StartNew();
				var allObjs = ArticyDatabase.Objects;
				List<ArticyObject> dialogsInDB = allObjs.Where(x => x.TechnicalName.Contains("Dlg")).ToList();
				foreach (var dlg in dialogsInDB)
				{
					dialogNamesCached.Add( dlg.TechnicalName );
				}
				MendelTools.DebugConsole.AddMessage("went thru dialogs in:" + stpWatch.ElapsedMilliseconds + " ms");
			}

			string techname = dialogNamesCached[randDialogCounter];
			randDialogCounter++;
			HackyPlayDialogByTechnicalName(techname);
		}

		/// <summary>
		/// Plays one fixed dialog in Instant mode, the same way HackyPlayDialogByTechnicalName
		/// does. It then sets reduceNextCompletionTime on the tracker, which affects the next
		/// recorded completion time.
		/// </summary>
		static void TryTriggerLABCompletion(string[] values)
		{
			var responde = new TalvaTix.SaveData.DialogSavedPlayData()
			{
				PlayMode = DialogPlayMode.Instant,
				TechnicalName = "Dlg_F7DC2940",
			};

			var chosenPlayData = TalvaTix.SaveData.DialogSavedPlayData.CreatePlayData(responde);
			MendelTools.DialogPlayer.PlayDialog( chosenPlayData );

			MendelPlayThroughTracker.instance.reduceNextCompletionTime = true;
		}
		
		/// <summary>
		/// Wraps the name in a DialogSavedPlayData with Instant play mode, converts that with
		/// CreatePlayData and hands the result to the dialog player. The name isn't checked against
		/// the database here.
		/// </summary>
		public static void HackyPlayDialogByTechnicalName( string inTechName )
		{
			var responde = new TalvaTix.SaveData.DialogSavedPlayData()
			{
				PlayMode = DialogPlayMode.Instant,
				TechnicalName = inTechName,
			};

			var chosenPlayData = TalvaTix.SaveData.DialogSavedPlayData.CreatePlayData(responde);
			MendelTools.DialogPlayer.PlayDialog( chosenPlayData );
		}
        /// <summary>
        /// ToggleMonitorPartialFreeCam adds a controller while this field is null and destroys the
        /// referenced component otherwise.
        /// </summary>
        public static PartialFreeCamController partialFreeCamController = null;

		/// <summary>
		/// The controller is added to the object named monitor_camera. GameObject.Find returns null
		/// for inactive objects, so that camera object must be active for the add to work.
		/// </summary>
		static void ToggleMonitorPartialFreeCam(string[] values)
		{
			if ( partialFreeCamController == null )
            {
                GameObject.Find("monitor_camera").AddComponent<PartialFreeCamController>();
            }
            else
            {
                UnityEngine.Object.Destroy( partialFreeCamController );
            }
			MendelTools.DebugConsole.AddMessage("partialFreeCamController::" + partialFreeCamController);
		}
		static void TogglePreWarmCamsToTempRT(string[] values)
		{
			DrarenixRuntimeOptimizer.prewarmRendMonitorCamerasToRTInstead = !DrarenixRuntimeOptimizer.prewarmRendMonitorCamerasToRTInstead;
			MendelTools.DebugConsole.AddMessage("prewarmRendMonitorCamerasToRTInstead:" 
				+ DrarenixRuntimeOptimizer.prewarmRendMonitorCamerasToRTInstead);
		}		
		/// <summary>
		/// Index into ALL_LANG_KEYS used by bare sel calls. It starts at 0 and is advanced before
		/// use, so the first bare call selects index 1.
		/// </summary>
		static int rollingLangSelect = 0;
		/// <summary>
		/// A bare call steps through the keys and wraps to 0 once the index reaches the array
		/// length. With three keys, successive bare calls select 1, 2, 0, 1. A typed value is used
		/// as given unless it parses as an integer.
		/// </summary>
		static void DebugSetLocale(string[] values)
		{
			string valToUse = string.Empty;
			if ( values.Length == 1 )
			{
				rollingLangSelect++;
				if (rollingLangSelect == LanguageSettingsMenuView.ALL_LANG_KEYS.Length )
				{
					rollingLangSelect = 0;
				}
				valToUse = LanguageSettingsMenuView.ALL_LANG_KEYS[rollingLangSelect];
			}
			else
			{
				valToUse = values[1];
			}
			int intVal;
			// A numeric value, whether typed or taken from the key array, is treated as an index
			// into ALL_LANG_KEYS. For example, "sel 0" picks the first key, and an index outside
			// the array throws.
			if ( int.TryParse(valToUse, out intVal) )
			{
				valToUse = LanguageSettingsMenuView.ALL_LANG_KEYS[intVal];
			}
			MendelTools.DebugConsole.AddMessage("DebugSetLocale " + valToUse);
			LanguageSettingsMenuView.SetLocalization( valToUse );
		}

		/// <summary>
		/// Prints three cultures in a fixed order: the current culture, the current UI culture and
		/// the culture installed with the system.
		/// </summary>
		static void DebugLocale(string[] values)
		{
			DebugCurrentLocale( values );
			DebugUILocale( values );
			DebugInstalledUILocale( values );
		}

		static void DebugCurrentLocale( string[] values )
		{
			var currCult = System.Globalization.CultureInfo.CurrentCulture;
			PrintCulture( values, currCult, "CurrentCulture" );
		}
		static void DebugUILocale(string[] values)
		{
			var currCult = System.Globalization.CultureInfo.CurrentUICulture;
			PrintCulture( values, currCult, "CurrentUICulture" );
		}
		static void DebugInstalledUILocale(string[] values)
		{
			var currCult = System.Globalization.CultureInfo.InstalledUICulture;
			PrintCulture( values, currCult, "InstalledUICulture" );
		}
		/// <summary>
		/// The optional second word is only echoed in brackets in the header, so several dumps can
		/// be told apart. The code walks Parent three levels up; in .NET the invariant culture is
		/// its own parent, so the chain stays valid even for short culture names.
		/// </summary>
		static void PrintCulture( string[] values, System.Globalization.CultureInfo inCult, string culttag)
		{
			string valToUse = string.Empty;
			if ( values.Length > 1 )
			{
				valToUse = values[1];
			}
			StringBuilder lcBuilder = new StringBuilder("DEBUG CULTURE " + culttag + " [" + valToUse + "]\n");
			lcBuilder.AppendLine( "ToString:" + inCult.ToString() );
			lcBuilder.AppendLine( "DisplayName:" + inCult.DisplayName );
			lcBuilder.AppendLine( "EnglishName:" + inCult.EnglishName );
			lcBuilder.AppendLine( "LCID:" + inCult.LCID );
			lcBuilder.AppendLine( "Name:" + inCult.Name );
			lcBuilder.AppendLine( "NativeName:" + inCult.NativeName );
			lcBuilder.AppendLine( "Parent:" + inCult.Parent );
			lcBuilder.AppendLine( "Parent1:" + inCult.Parent.Parent );
			lcBuilder.AppendLine( "Parent2:" + inCult.Parent.Parent.Parent );
			lcBuilder.AppendLine( "ThreeLetterISOLanguageName:" + inCult.ThreeLetterISOLanguageName );
			lcBuilder.AppendLine( "ThreeLetterWindowsLanguageName:" + inCult.ThreeLetterWindowsLanguageName );
			lcBuilder.AppendLine( "#####" );
			MendelTools.DebugConsole.AddMessage(lcBuilder.ToString() );
		}

		static void ToggleDebugNav(string[] values)
		{
			DrarenixImportantLog.shouldNoticeablyDebugNav = !DrarenixImportantLog.shouldNoticeablyDebugNav;
			MendelTools.DebugConsole.AddMessage("shouldNoticeablyDebugNav:" + 
			DrarenixImportantLog.shouldNoticeablyDebugNav );
		}
		/// <summary>
		/// Requires a second word. "1" switches every analytics channel on through the first
		/// MendelAnalytics found, and any other word switches them off.
		/// </summary>
		static void ToggleAnalytics(string[] values)
		{
			bool onOff = values[1] == "1";

			MendelTools.DebugConsole.AddMessage("ToggleAnalytics:" + onOff );

			MonoBehaviour.FindObjectOfType<MendelAnalytics>().ToggleAllTo( onOff );
		}
		/// <summary>
		/// Uses the first MendelAnalytics in the scene. If none exists, the call on the null result
		/// throws.
		/// </summary>
		static void SendTestAnalyticsEvent(string[] values)
		{
			var ma = MonoBehaviour.FindObjectOfType<MendelAnalytics>();
			ma.SendTestEvent();
		}
		/// <summary>
		/// masterTextureLimit drops that many top mip levels, so 0 gives full-resolution textures,
		/// 1 gives half and 2 gives a quarter.
		/// </summary>
		static void SetTextureQuality(string[] values)
		{
			int inQual = int.Parse(values[1]);
			MendelTools.DebugConsole.AddMessage("try set tex quality to:" + inQual );
			QualitySettings.masterTextureLimit = inQual;
		}
		static void SetShowDebugAchiNotifications(string[] values)
		{
			AchievementsTracker.doShowDebugAchiNotifications = !AchievementsTracker.doShowDebugAchiNotifications;
			MendelTools.DebugConsole.AddMessage("AchievementsTracker.doShowDebugAchiNotifications:" + 
				AchievementsTracker.doShowDebugAchiNotifications);
		}
		static void SetAnalyticsAllowCheating(string[] values)
		{
			MendelAnalytics.allowSendingEvenIfCheating = !MendelAnalytics.allowSendingEvenIfCheating;
			MendelTools.DebugConsole.AddMessage("MendelAnalytics.allowSendingEvenIfCheating:" + 
				MendelAnalytics.allowSendingEvenIfCheating);
		}
		static void DumpGlobalGameSettings(string[] values)
		{
			var strOut = JsonUtility.ToJson(GlobalGameSettings.Resource, true);
			Debug.Log("DumpGlobalGameSettings:\n" + strOut );
			MendelTools.DebugConsole.AddMessage( strOut );
		}
		/// <summary>
		/// A second word of 0 selects the fixed string below instead of the typed value. The chosen
		/// string is stored on MainMenuView, and gameServicesOnceCancelled is cleared.
		/// </summary>
		static void SetOverrideGooglePlayServicesID(string[] values)
		{
			string googId = values[1];
			if ( googId == "0" )
			{
				googId = "YOUR_GOOGLE_PLAY_SERVICES_CLIENT_ID.apps.googleusercontent.com";
			}
			MainMenuView.overrideGoogleIdThing = googId;
			MendelTools.DebugConsole.AddMessage("PlayServicesApplicationID will now be set to:" + googId );
			MainMenuView.gameServicesOnceCancelled = false;
		}
		/// <summary>
		/// A numeric second word is an index into the plugin's achievement metadata, and that
		/// entry's GlobalID is used. Any other word is taken as the achievement id itself. The
		/// optional third word is passed to TryUnlock and defaults to 100. For example, "ach 3 50"
		/// uses the fourth entry with 50.
		/// </summary>
		static void TryGiveAchi(string[] values)
		{
			string achiIDToUse = string.Empty;
			int intTouse = -1;
			int val = -1;
			if ( int.TryParse(values[1], out intTouse) )
			{
				val = intTouse;
				var allThings = NPSettings.GameServicesSettings.AchievementMetadataCollection;
				AchievementMetadata pickedAchi = allThings[ val ];

				achiIDToUse = pickedAchi.GlobalID;
			}
			else
			{
				achiIDToUse = values[1];
			}
			int patt = 100;
			if ( values.Length > 2 )
			{
				patt = int.Parse(values[2]);
			}
			MendelTools.AchievementsTracker.TryUnlock( achiIDToUse, patt );
		}
		/// <summary>
		/// Flips the optimizer's automatic disabling of screen effects and reports the new value
		/// only through Debug.Log, not the console.
		/// </summary>
		static void ToggleEffectDisabling(string[] values)
		{
			DrarenixRuntimeOptimizer.doAutoDisablePotentiallyBreakingScreenEffects = !DrarenixRuntimeOptimizer.doAutoDisablePotentiallyBreakingScreenEffects;
			Debug.Log("DrarenixRuntimeOptimizer.doAutoDisablePotentiallyBreakingScreenEffects:" + 
				DrarenixRuntimeOptimizer.doAutoDisablePotentiallyBreakingScreenEffects );
		}
		/// <summary>
		/// Both the log and RunUIScalingTo receive the negation of uiScaleModSetTo. This method
		/// doesn't assign the flag itself.
		/// </summary>
		static void ToggleUIScale(string[] values)
		{
			DrarenixImportantLog.Log("UI SCALE TO:" + (!DrarenixRuntimeOptimizer.uiScaleModSetTo), 5.0f, false );
			DrarenixRuntimeOptimizer.RunUIScalingTo(!DrarenixRuntimeOptimizer.uiScaleModSetTo);
		}
		static void TrySendDeviceInfoAndLogTail(string[] values)
		{
			DeviceInfoAndLogTailSender.PostDeviceInfoAndLogTailToSheet( string.Empty );
		}
		static void StartRecordLog(string[] values)
		{
			DeviceInfoAndLogTailSender.StartRecordLogging();
		}
		/// <summary>
		/// Flips the save-applying debug flag on DebugConsole and reports the result only through
		/// Debug.Log.
		/// </summary>
		static void ToggleSaveApplyingDebug(string[] values)
		{
			DebugConsole.doDebugSaveApplying = !DebugConsole.doDebugSaveApplying;
			Debug.Log("DebugConsole.doDebugSaveApplying:" + DebugConsole.doDebugSaveApplying );
		}
		/// <summary>
		/// Flips the flag and then applies character type 100 right away, through the same path as
		/// "ma 100".
		/// </summary>
		static void AlwaysSetAllActorAnimationVariantsToRef(string[] values)
		{
			DebugConsole.alwaysSetAnimsToReferenceVariants = !DebugConsole.alwaysSetAnimsToReferenceVariants;
			SetAllActorAnimationVariants( new string[]{ "ma", "100" } );
		}
		/// <summary>
		/// The second word is cast to Characters and mapped to an animator integer. The value 100
		/// forces that integer to 100 for the alternative reference animations. The integer only
		/// appears in the message; each active ActorAnimation_root is given charType and does its
		/// own mapping. Roots whose objects are inactive in the hierarchy are skipped.
		/// </summary>
		static void SetAllActorAnimationVariants(string[] values)
		{
			int valShifted = int.Parse(values[1]);
			Characters charType = (Characters)valShifted;
			int equiVal = ActorAnimation_root.GetAnimCharIntFromCharType( charType );

			if ( valShifted == 100 ) //special case for gimme alternative (ref) character anims
			{
				equiVal = 100;
			}
			string msgTouse = "set all anima variants to chartype:" + charType + ":" + equiVal;
			Debug.Log( msgTouse );
			MendelTools.DebugConsole.AddMessage( msgTouse );

			List<ActorAnimation_root> allAnimPList = FindUtilities.FindComponentsOfType<ActorAnimation_root>(-1);
			foreach (var pcA in allAnimPList)
			{
				if ( !pcA.gameObject.activeInHierarchy )
				{
					continue;
				}
				pcA.SetAnimatorIntFromCharType( charType );
			}
		}
		/// <summary>
		/// In Unity a layer cull distance of 0 means the camera's far clip plane is used. Only the
		/// MapView layer gets 0.01, so objects on that layer are culled beyond 0.01 units and the
		/// other layers draw normally. If no layer is named MapView, NameToLayer returns -1, no
		/// entry matches and every distance stays 0.
		/// </summary>
		static void TestLayerCullDistances(string[] values)
		{
			Camera mapCam = MendelTools.GameViewController.MapGameView.GameViewCamera;

			float[] distances = new float[32]; // initialize to zero

			for ( int i = 0; i < 32; i++)
			{
			    if( i == LayerMask.NameToLayer("MapView") )
				{
					distances[i] = 0.01f;
				}
				else
				{
					distances[i] = 0.0f;
				}
			}

			// assign the array to the camera
			mapCam.layerCullDistances = distances;
		}
		public static void TryRegisterForLogCollection()
		{
		}
		/// <summary>
		/// Clears the buffer and then removes CollectLog from the log event. In C#, removing a
		/// handler that was never added leaves the event unchanged.
		/// </summary>
		public static void StopLogCollection()
		{
			logCollector = null;
			Application.logMessageReceived -= CollectLog;
		}
		/// <summary>
		/// Writes one line per log message: the log type, "___", the message, a tab-padded ///
		/// separator and the stack trace. For example: Warning___text \t///\t trace.
		/// </summary>
		static void CollectLog(string condition, string stackTrace, LogType type)
		{
			logCollector.Append( type );
			logCollector.Append( "___" );
			logCollector.Append( condition );
			logCollector.Append( " \t///\t " );
			logCollector.AppendLine( stackTrace );
		}
		/// <summary>
		/// Concatenating with the empty string turns a null logCollector into empty text. The
		/// subject carries SystemInfo.deviceName so the sender's device can be identified.
		/// </summary>
		public static void TrySendLogData( bool force = false )
		{
			DebugDataSender.SendSendgridEmailWebAPI("logfiles from " + SystemInfo.deviceName, "" + logCollector);
		}
		/// <summary>
		/// Camera.scene limits a camera to rendering one scene. Each camera here is given the scene
		/// its own GameObject belongs to: the map camera and the first camera under the UI manager.
		/// </summary>
		static void TestCameraSceneLimits(string[] values)
		{
			MendelTools.GameViewController.MapGameView.GameViewCamera.scene = MendelTools.GameViewController.MapGameView.GameViewCamera.gameObject.scene;

			MendelTools.UIManager.GetComponentInChildren<Camera>().scene = MendelTools.UIManager.gameObject.scene;
		}

		/// <summary>
		/// Requires an integer second word, for example "pl 2". The log then reads the setting
		/// back, so it shows the value QualitySettings actually holds.
		/// </summary>
		static void SetPixelLightCount(string[] values)
		{
			int toUs = int.Parse(values[1]);
			QualitySettings.pixelLightCount = toUs;
			DrarenixImportantLog.Log("pixelLightCount set TO:" + QualitySettings.pixelLightCount, 8.0f, false );
		}
		static void StartBrowsePixelLightCounts(string[] values)
		{
			DrarenixMendelUtils.DebugRunCorout( BrowsingPixelLightCounts() );
		}
		/// <summary>
		/// Waits 2 seconds and then sets the pixel light count to 0 through 9, holding each value
		/// for 4 seconds, which takes about 42 seconds in total. The waits use real time, so the t
		/// command doesn't change the pace. The count stays at 9 when the coroutine finishes.
		/// </summary>
		static IEnumerator BrowsingPixelLightCounts()
        {
			yield return new WaitForSecondsRealtime(2.0f);
			for (int i = 0; i < 10; i++)
			{
				SetPixelLightCount( new string[]{ "pl", i.ToString() } );
				yield return new WaitForSecondsRealtime(4.0f);
			}
		}

        static void ForceMapScreenEffectsOpt(string[] values)
		{
			DrarenixMendelUtils.DebugRunCorout( ForceScreenEffectsOptSoon() );
		}
		/// <summary>
		/// After 3 real seconds, writes 1.0 into the smoothed frame rate of the first MapGameView,
		/// so whatever that view decides from its smoothed value sees a very low reading.
		/// </summary>
		static IEnumerator ForceScreenEffectsOptSoon()
		{
			yield return new WaitForSecondsRealtime(3.0f);

			GameObject.FindObjectOfType<MapGameView>().smoothedOutFpsValueInMapView = 1.0f;
		}
		/// <summary>
		/// Flips the optimizer's switch for its default programmatic static batching and logs the
		/// new value.
		/// </summary>
		static void ToggleRunDefaultStaticBatchingsAtStart( string[] values )
		{
			DrarenixRuntimeOptimizer.doRunDefaultProgrammaticStaticBatcings = 
                !DrarenixRuntimeOptimizer.doRunDefaultProgrammaticStaticBatcings;
			
			DrarenixImportantLog.Log("DrarenixRuntimeOptimizer.doRunDefaultProgrammaticStaticBatcings TO:" + 
			DrarenixRuntimeOptimizer.doRunDefaultProgrammaticStaticBatcings, 5.0f, false);
		}
		static void TryConvertUIFromCamToOverlay(string[] values)
		{
			DrarenixRuntimeOptimizer.uiManagerUseRenderCamera = 
                !DrarenixRuntimeOptimizer.uiManagerUseRenderCamera;

			DrarenixImportantLog.Log("DrarenixRuntimeOptimizer.uiManagerUseRenderCamera TO:" + 
			DrarenixRuntimeOptimizer.uiManagerUseRenderCamera, 5.0f, false);
		}
        static void ToggleDirecDrawScaledRTs(string[] values)
		{
			DirectRenderCameraToRenderTexConvertor.tryDirectDrawing = 
                !DirectRenderCameraToRenderTexConvertor.tryDirectDrawing;
			
            DrarenixImportantLog.Log("DirectRenderCameraToRenderTexConvertor.tryDirectDrawing TO:" + 
                DirectRenderCameraToRenderTexConvertor.tryDirectDrawing, 5.0f, false);
		}
		/// <summary>
		/// Switches off the conversion of direct-render cameras and raises
		/// regenDrtcConverttorsFlag, as SetRenderingScale does after changing a setting.
		/// </summary>
		static void KillRTConvertor(string[] values)
		{
			DrarenixRuntimeOptimizer.doConvertDirectRenderCamsToUseRenderTex = false;
			DrarenixRuntimeOptimizer.regenDrtcConverttorsFlag = true;
		}
		static void KillAllButCurrCamAndGraphics(string[] values)
		{
			DrarenixMendelUtils.DebugRunCorout( KillingAllButCurrCamAndGraphics() );
		}
		/// <summary>
		/// Moves everything to keep under one DontDestroyOnLoad holder. Reparenting a transform to
		/// an object in another scene moves it into that scene, so these objects survive what
		/// follows. It then empties or unloads the other scenes, destroys the remaining behaviours,
		/// and finally leaves only the camera spinning. The first wait uses real time and the
		/// middle waits use scaled time, so the t command changes how long the middle steps take.
		/// </summary>
		static IEnumerator KillingAllButCurrCamAndGraphics()
        {
			GiveFPSMeter( new string[]{} );
			yield return new WaitForSecondsRealtime(3.0f);
			Transform savedObj = new GameObject("NOTDESTOYED").transform;
			UnityEngine.Object.DontDestroyOnLoad(savedObj);

			GameView view = MendelTools.GameViewController.CurrentView;
			var camTouse = MendelTools.GameViewController.GetRenderingMainCamera();

			bool mapView = view.Type == GameViewTypes.MapView;
			List<string> sceneNamesToKeep = new List<string>();
			// In the map view only the map-parts root is kept. Otherwise every GraphicsRoot is
			// kept, along with the names of the scenes they come from, the main camera and the
			// objects held by the camera's converter.
			if ( mapView )
			{
				MapPartsRoot.transform.parent = savedObj;
			}
			else
			{
				GraphicsRoot[] grotts = UnityEngine.Object.FindObjectsOfType<GraphicsRoot>();
				foreach (var grot in grotts)
				{
					if ( !sceneNamesToKeep.Contains( grot.gameObject.scene.name ) )
					{
						sceneNamesToKeep.Add( grot.gameObject.scene.name );
					}
				}
				foreach (var grot in grotts)
				{
					grot.transform.parent = savedObj;
				}
				camTouse.transform.parent = savedObj;
				var dRtc = camTouse.GetComponent<DirectRenderCameraToRenderTexConvertor>();
				if ( dRtc )
				{
					dRtc.stuffParent.transform.parent = savedObj;
				}
			}
			view.transform.parent = savedObj;
			MendelTools.DebugConsole.transform.parent = savedObj;
			StableFPSCounter.instance.transform.parent = savedObj;

			yield return new WaitForSeconds(2.0f);

			// Loading a scene in the default single mode unloads every other scene, so in the map
			// view only objects under the holder remain.
			if ( mapView )
			{
				SceneManager.LoadScene("EMPTY_SCENE");
				yield return new WaitForSeconds(2.0f);
			}
			else
			{
				// Outside the map view, the active scene's root objects are destroyed, and then
				// every other loaded scene is unloaded except the main scene and the scenes that
				// hosted a GraphicsRoot.
				Scene mainScene = SceneManager.GetActiveScene();
				if ( !mapView )
				{
					GameObject[] objsTodest = mainScene.GetRootGameObjects();
					foreach (var go in objsTodest)
					{
						UnityEngine.Object.DestroyImmediate(go);
					}
				}

				yield return new WaitForSeconds(2.0f);

				List<Scene> scenesToUnLoad = new List<Scene>();

				// The scene count is read once, and the scenes are only collected during the loop.
				// Unloading happens afterwards, so indices don't shift while GetSceneAt is still
				// walking the list.
				int scenesCount = SceneManager.sceneCount;
                for (int i = 0; i < scenesCount; i++)
				{
					Scene scenz = SceneManager.GetSceneAt(i);
					if ( scenz.name == mainScene.name )
					{
						continue;
					}
					if ( !sceneNamesToKeep.Contains( scenz.name ) )
					{
						scenesToUnLoad.Add( scenz );
					}
				}

				foreach (var scn in scenesToUnLoad)
				{
					Debug.Log("unload " + scn.name );
					SceneManager.UnloadScene( scn );
					yield return new WaitForSeconds(0.2f);
				}
			}

			yield return new WaitForSeconds(3.0f);
			
			// All ChangeFSMStateAction and Triggerable components are destroyed first, before the
			// general sweep below.
			var asdasd = UnityEngine.Object.FindObjectsOfType< ChangeFSMStateAction >();
			foreach (var ass in asdasd)
			{
				UnityEngine.Object.DestroyImmediate(ass);
			}

			var pfft = UnityEngine.Object.FindObjectsOfType< Triggerable >();
			foreach (var ass in pfft)
			{
				UnityEngine.Object.DestroyImmediate(ass);
			}

			// The list is a snapshot, so destroying components doesn't disturb the loop. Unity's
			// overloaded == makes the null check true for components already destroyed earlier in
			// the sweep. Behaviours under the FPS counter, the console, the MapGameView or a
			// RotateOnStart object are kept.
			List<MonoBehaviour> comps = new List<MonoBehaviour>( UnityEngine.Object.FindObjectsOfType<MonoBehaviour>() );
			foreach (var comp in comps)
			{
				Triggerable finl = comp.GetComponent<Triggerable>();
				if ( finl != null )
				{
					UnityEngine.Object.DestroyImmediate(finl);
				}

				if ( comp == null )
				{
					continue;
				}
				if ( comp.GetComponentInParent< StableFPSCounter >() )
				{
					continue;
				}
				if ( comp.GetComponentInParent< DebugConsole >() )
				{
					continue;
				}
				if ( comp.GetComponentInParent< MapGameView >() )
				{
					continue;
				}
				if ( comp.GetComponentInParent< RotateOnStart >() )
				{
					continue;
				}
				UnityEngine.Object.DestroyImmediate(comp);
				
				// If a component is still present after the first DestroyImmediate, the
				// Triggerable on its object is removed and the destroy is retried.
				if ( comp != null )
				{
					finl = comp.GetComponent<Triggerable>();
					if ( finl != null )
					{
						UnityEngine.Object.DestroyImmediate(finl);
					}
					UnityEngine.Object.DestroyImmediate(comp);
				}
			}
			// The view was reparented, not destroyed, and is switched back on here so its usual
			// show logic runs.
			if ( view )
			{
				view.gameObject.SetActive(true);
			}
			
			yield return null; //must have for regular view show calls to happen first
			yield return new WaitForSecondsRealtime(8.0f);

			// After 8 real seconds, the camera and its children lose every behaviour, which leaves
			// only the plain Camera rendering the kept objects.
			foreach (var comp in camTouse.GetComponentsInChildren<MonoBehaviour>())
			{
				UnityEngine.Object.Destroy(comp );
			}

			yield return new WaitForSecondsRealtime(8.0f);

			// Never ends. The camera turns 20 degrees per scaled second around world up until the
			// application stops.
			while ( true )
			{
				camTouse.transform.Rotate(0.0f, Time.deltaTime * 20.0f, 0.0f, Space.World);
				yield return null;
			}
		}

		static void ToggleLoggingStackTraces( string[] values )
		{
			DrarenixImportantLog.ShowStackTracesWhileLogging = 
                !DrarenixImportantLog.ShowStackTracesWhileLogging;
		}
		static void ToggleVisibleLogging(string[] values )
		{
			DrarenixImportantLog.ShowAllLogging  = !DrarenixImportantLog.ShowAllLogging ;
		}
		/// <summary>
		/// RenderingPath values run from VertexLit (0) through Forward (1) and DeferredLighting (2)
		/// to DeferredShading (3), so the command cycles 0→1→2→3→0. A starting value of
		/// UsePlayerSettings (-1) steps to VertexLit first.
		/// </summary>
		static void CycleOverridingRenderingPath(string[] values)
		{
			DrarenixRuntimeOptimizer.globalOverridingRenderingPath = 
			DrarenixRuntimeOptimizer.globalOverridingRenderingPath + 1;
			
            if (( int)(DrarenixRuntimeOptimizer.globalOverridingRenderingPath) > 3 )
			{
				DrarenixRuntimeOptimizer.globalOverridingRenderingPath = 
                    RenderingPath.VertexLit;
			}
			DrarenixImportantLog.Log( "globalOverridingRenderingPath:" + DrarenixRuntimeOptimizer.globalOverridingRenderingPath, 10.0f, false );
		}
        /// <summary>
        /// Flips whether globalOverridingRenderingPath is applied at all. crp only changes which
        /// path would be applied.
        /// </summary>
        static void EnableOverrideRenderingPath(string[] values)
		{
			DrarenixRuntimeOptimizer.renderingPathBeenOverridden = !DrarenixRuntimeOptimizer.renderingPathBeenOverridden;
			DrarenixImportantLog.Log( "renderingPathBeenOverridden:" + DrarenixRuntimeOptimizer.renderingPathBeenOverridden, 10.0f, false );
		}
		static void ToggleOcclusionCulling(string[] values)
		{
			DrarenixRuntimeOptimizer.occlusionCullingGloballyOn = !DrarenixRuntimeOptimizer.occlusionCullingGloballyOn;
			DrarenixImportantLog.Log( "occlusionCullingGloballyOn:" + DrarenixRuntimeOptimizer.occlusionCullingGloballyOn, 5.0f, false );
		}
		/// <summary>
		/// Disables every camera except the main rendering camera, its converter's output camera
		/// and the UI manager's camera. The main camera must carry a
		/// DirectRenderCameraToRenderTexConvertor, because its output camera is read
		/// unconditionally.
		/// </summary>
		static void ForceExtraCamsOff(string[] values)
		{
			Camera mCam = MendelTools.GameViewController.GetRenderingMainCamera();
			
			Camera outCa = mCam.GetComponent<DirectRenderCameraToRenderTexConvertor>().outputCamera;
			Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>();
			foreach (Camera cam in cams)
			{
				if ( cam != mCam && cam != outCa && cam != MendelTools.UIManager.GetComponent<Camera>() )
				{
					cam.enabled = false;
				}
			}
		}
		/// <summary>
		/// Switched by tgroa. This code only stores it for other code to read.
		/// </summary>
		public static bool autoTGROOn = false;
		/// <summary>
		/// Switched by gd and likewise only stored here.
		/// </summary>
		public static bool autoDisableGrain = false;
		static void ToggleAutoTGRO(string[] values)
		{
			autoTGROOn = !autoTGROOn;
			DrarenixImportantLog.Log( "autoTGROOn:" + autoTGROOn, 5.0f, false );
		}
		/// <summary>
		/// Parameterless entry so code outside the console can run tgro without building an
		/// argument array.
		/// </summary>
		public static void ToggleOnlyClosestGraphicsRootOn( )
		{
			ToggleOnlyClosestGraphicsRootOn( new string[]{} );
		}
		/// <summary>
		/// Keeps only the GraphicsRoot nearest the rendering main camera active. For example, with
		/// roots 5 and 12 units away, only the 5-unit root stays on. OrderBy is stable, so on a tie
		/// the root listed first wins, and First() throws when no roots are found.
		/// </summary>
		static void ToggleOnlyClosestGraphicsRootOn(string[] values)
		{
			List<GraphicsRoot> graphRoots = FindUtilities.FindComponentsOfType<GraphicsRoot>(-1);
            Camera camm = MendelTools.GameViewController.GetRenderingMainCamera();
			var closestOne = graphRoots.OrderBy(x => Vector3.Distance(x.transform.position, camm.transform.position) ).First();
			foreach (GraphicsRoot grotto in graphRoots)
			{
				bool onOff = grotto == closestOne;
				grotto.gameObject.SetActive( onOff );
			}
		}
		/// <summary>
		/// The first root's activeSelf decides the new state for every root, so roots that were in
		/// mixed states all end up in the same state.
		/// </summary>
		static void ToggleGraphicsRoots( string[] values )
		{
			List<GraphicsRoot> graphRoots = FindUtilities.FindComponentsOfType<GraphicsRoot>(-1);
			bool onOff = !graphRoots.First().gameObject.activeSelf;
			DrarenixImportantLog.Log( "Toggle GraphicsRoots to:" + onOff, 5.0f, false );
			foreach (GraphicsRoot grotto in graphRoots)
			{
				grotto.gameObject.SetActive( onOff );
			}
		}
		/// <summary>
		/// DoHeavyLogging overwrites this field on its first read. A hlog toggle made before that
		/// first read is replaced by the editor or player default.
		/// </summary>
		public static bool heavyLoggingFlag = false;
		static void ToggleHeavyLogging(string[] values)
		{
			heavyLoggingFlag = !heavyLoggingFlag;
			DrarenixImportantLog.Log( "Heavy logging:" + heavyLoggingFlag, 5.0f, false );
		}
		static void ToggleGrainDisabling(string[] values)
		{
			autoDisableGrain = !autoDisableGrain;
			DrarenixImportantLog.Log( "autoDisableGrain:" + autoDisableGrain, 5.0f, false );
		}		
		static GameObject m_MapPartsRoot = null;
		/// <summary>
		/// Tries four object names in order and caches the first that is found. Unity's null check
		/// also treats a destroyed cached object as null, which triggers a fresh search. If nothing
		/// is found, it logs a message and returns null, and the next access searches again.
		/// </summary>
		public static GameObject MapPartsRoot
		{
			get
			{
				if ( m_MapPartsRoot == null )
				{
					m_MapPartsRoot = GameObject.Find("levelobjects (1)");
					if ( m_MapPartsRoot == null )
					{
						m_MapPartsRoot = GameObject.Find("levelobjects");
					}
					if ( m_MapPartsRoot == null)
					{
						m_MapPartsRoot = GameObject.Find("LVL_1_engineer (1)");
					}
					if ( m_MapPartsRoot == null )
					{
						m_MapPartsRoot = GameObject.Find("level_objects_iteration1");
					}
					if ( m_MapPartsRoot == null )
					{
						DrarenixImportantLog.Log( "CANT FIND MAP PARTS ROOT", 5.0f, false );
					}
				}
				return m_MapPartsRoot;
			}
		}
		static GameObject m_OutlinesRoot = null;
		/// <summary>
		/// Looked up by name and cached in the same way as MapPartsRoot. It returns null, and
		/// searches again on the next access, while the object can't be found.
		/// </summary>
		public static GameObject OutlinesRoot
		{
			get
			{
				if ( m_OutlinesRoot == null )
				{
					m_OutlinesRoot = GameObject.Find( "parentForGeneratedMeshes" );
					if ( m_OutlinesRoot == null )
					{
						DrarenixImportantLog.Log( "CANT FIND OUTLINES ROOT", 5.0f, false );
					}
				}
				return m_OutlinesRoot;
			}
		}
		static bool heavyLoggingInitted = false;
		/// <summary>
		/// On its first read the flag is set to true in the editor and false in a player build.
		/// After that, it returns whatever hlog has set.
		/// </summary>
		public static bool DoHeavyLogging
		{
			get
			{
				if ( !heavyLoggingInitted )
				{
					if ( Application.isEditor )
					{
						heavyLoggingFlag = true;
					}
					else
					{
						heavyLoggingFlag = false;
					}
					heavyLoggingInitted = true;
				}
				return heavyLoggingFlag;
			}
		}

		static void MakeFixedUpdatesSlowDownDebugger(string[] values)
		{
			new GameObject("FixedUpdatesSlowDownDebugger").AddComponent<FixedUpdatesSlowDownDebugger>();
		}
		
		/// <summary>
		/// Batches the map parts first and then the outlines, each under its own root.
		/// </summary>
		static void RunStaticBatchMapAndOutLines(string[] values)
		{
			RunStaticBatchMapParts(new string[]{});
			RunStaticBatchOnOutLines(new string[]{});
		}
		/// <summary>
		/// StaticBatchingUtility.Combine batches the meshes under the given root into static
		/// batches.
		/// </summary>
		public static void RunStaticBatchMapParts(string[] values)
		{
			StaticBatchingUtility.Combine( MapPartsRoot );
		}
		public static void RunStaticBatchOnOutLines(string[] values)
		{
			StaticBatchingUtility.Combine( OutlinesRoot );
		}
		
		/// <summary>
		/// Each root is flipped independently, so if only one of them was active, the two swap
		/// states.
		/// </summary>
		static void ToggleMapAndOutlineRoots(string[] values)
		{
			ToggleMapPartsRoot(new string[]{});
			ToggleExistingOutlines(new string[]{});
		}
		static void ToggleMapPartsRoot(string[] values)
		{
			MapPartsRoot.SetActive(!MapPartsRoot.activeSelf);
		}
		static void ToggleExistingOutlines(string[] values)
		{
			OutlinesRoot.SetActive( !OutlinesRoot.activeSelf );
		}
		/// <summary>
		/// For every renderer under each GraphicsRoot, clears the material array and assigns the
		/// SecretMaterial resource as its material. Renderers that had several materials end up
		/// with that one material.
		/// </summary>
		static void ReplaceNiceMeshMaterials(string[] values)
		{
			var gRoots = UnityEngine.Object.FindObjectsOfType< GraphicsRoot >();
			foreach (var gRoot in gRoots)
			{
				MeshRenderer[] allRends = gRoot.GetComponentsInChildren<MeshRenderer>();
				
				foreach (MeshRenderer mRend in allRends)
				{
					mRend.materials = new Material[]{};
					mRend.material = Resources.Load<Material>("SecretMaterial");
				}
			}
		}
		/// <summary>
		/// Switches off light-probe and reflection-probe sampling on every MeshRenderer that
		/// FindObjectsOfType returns.
		/// </summary>
		static void KillProbings(string[] values)
		{
			MeshRenderer[] allRends = UnityEngine.Object.FindObjectsOfType<MeshRenderer>();
			
			foreach (MeshRenderer mRend in allRends)
			{
				mRend.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
				mRend.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			}
		}
		static void ToggleHidingSpotFindPerfDebug(string[] values)
		{
			HidingSpots.doDebugHidingSpotFindPerf = !HidingSpots.doDebugHidingSpotFindPerf;
			DrarenixImportantLog.Log("doDebugHidingSpotFindPerf " + HidingSpots.doDebugHidingSpotFindPerf, 5.0f, false );
		}
		/// <summary>
		/// Flips the two vertex-colour flags independently, so flags that started out different
		/// stay different.
		/// </summary>
		static void AllToggleVertexColor( string[] values )
		{
			OutlinesToggleVertexColor( new string[]{} );
			MTZToggleVertexColor( new string[]{} );
		}
		static void OutlinesToggleVertexColor( string[] values )
		{
			QuickOutline.tryUseVertexColor = !QuickOutline.tryUseVertexColor;
			DrarenixImportantLog.Log("QuickOutline.tryUseVertexColor:" + QuickOutline.tryUseVertexColor, 5.0f, false );
		}
		static void MTZToggleVertexColor( string[] values )
		{
			MotionTrackerZone.tryUseVertexColor = !MotionTrackerZone.tryUseVertexColor;
			DrarenixImportantLog.Log("MotionTrackerZone.tryUseVertexColor:" + MotionTrackerZone.tryUseVertexColor, 5.0f, false );
		}
		/// <summary>
		/// Every TextMesh object needs a MeshRenderer on the same object, because that renderer is
		/// disabled directly. Afterwards the whole UI manager object is deactivated.
		/// </summary>
		static void RemoveOtherGuff(string[] values)
		{
			TextMesh[] texxTs = UnityEngine.Object.FindObjectsOfType<TextMesh>();
			foreach (var tex in texxTs)
			{
				tex.GetComponent<MeshRenderer>().enabled = false;
			}
			MendelTools.UIManager.gameObject.SetActive(false);
		}
		/// <summary>
		/// Deactivates the objects of all active PoweredDoor and MonitorCamera components. A repeat
		/// call finds none of them, because FindObjectsOfType skips inactive objects.
		/// </summary>
		static void RemoveMapGuff(string[] values)
		{
			PoweredDoor[] doors = UnityEngine.Object.FindObjectsOfType<PoweredDoor>();
			foreach (var door in doors)
			{
				door.gameObject.SetActive(false);
			}
			MonitorCamera[] ccams = UnityEngine.Object.FindObjectsOfType<MonitorCamera>();
			foreach (var ccam in ccams)
			{
				ccam.gameObject.SetActive(false);
			}

		}
		/// <summary>
		/// Shows the frame-rate meter and points out the similar command for the first-person view.
		/// </summary>
		static void GiveFPSMeter(string[] values)
		{
			DrarenixGenericDebugButton.MakeFpsMeter();
			DrarenixImportantLog.Log("If you meant to activate First Person Camera instead, write \"fpsview\"", 10.0f, false);
		}
        /// <summary>
        /// A stored 1 becomes 0, and any other value becomes 1. GetInt returns 0 for a missing key,
        /// so the first call turns saving every ten seconds on.
        /// </summary>
        public static void ToggleDSaveEveryTenSeconds( string[] values )
        {
			int valToUse = PlayerPrefs.GetInt("SaveEveryTenSeconds") == 1 ? 0 : 1;
            PlayerPrefs.SetInt("SaveEveryTenSeconds", valToUse );
            MendelTools.DebugConsole.AddMessage(valToUse == 1 ? "saving d save every 10 seconds" : "TURNED OFF d save very 10 seconds" );
        }
		/// <summary>
		/// Reports the value returned by ToggleDetailedAIDebugMode, which is the mode after the
		/// toggle.
		/// </summary>
		static void DetailedAIDebug(string[] values)
		{
			MendelTools.DebugConsole.AddMessage("detailed debugmode set to: " + AIController.ToggleDetailedAIDebugMode() );
		}
		static void NukeSaves(string[] values)
		{
			SaveSystem.NukeAllSaveData();
		}
		/// <summary>
		/// DestinationProperty switches to the enum member with underlying value 1, and any other
		/// mode switches to the member with value 0. The integer is cast without checking the
		/// enum's names.
		/// </summary>
		static void ToggleNavMode(string[] values)
		{
			int intVal;

			if ( ActorController.globalDestionationSetMode == NavMeshAgentDestinationSetMode.DestinationProperty )
			{
				intVal = 1;
			}
			else
			{
				intVal = 0;
			}
			ActorController.globalDestionationSetMode = (NavMeshAgentDestinationSetMode)intVal;
			MendelTools.DebugConsole.AddMessage("ActorController.destionationSetMode set to: " + 
			ActorController.globalDestionationSetMode );
		}
		/// <summary>
		/// Adds a point light with range 50 and intensity 1.5 to the rendering main camera's
		/// object, so the light moves with the camera.
		/// </summary>
		public static void TryAddLight(string[] arg)
		{
			Camera cam = MendelTools.GameViewController.GetRenderingMainCamera();
			Light light = cam.gameObject.AddComponent<Light>();
			light.type = LightType.Point;
			light.range = 50.0f;
			light.intensity = 1.5f;
		}
		public static void TryToggleUI(string[] arg)
		{
			MendelTools.UIManager.gameObject.SetActive(!MendelTools.UIManager.gameObject.activeSelf);
		}
		/// <summary>
		/// Starts true, so the first layr call switches to hiding the MonitorView layer.
		/// </summary>
		static bool layrsShowingMonitorCam = true;
		/// <summary>
		/// Replaces the whole culling mask. One state renders only MonitorView, and the other
		/// renders every layer except MonitorView. Whatever mask the camera had before is lost.
		/// </summary>
		public static void TryToggleCamLayers(string[] arg)
		{
			layrsShowingMonitorCam = !layrsShowingMonitorCam;
			int flagz;
			int competingFlag = LayerMask.GetMask("MonitorView");
			if ( layrsShowingMonitorCam )
			{
				flagz = competingFlag;
			}
			else
			{
				flagz = ~competingFlag;
			}
			
			var camm = MendelTools.GameViewController.GetRenderingMainCamera();
			camm.cullingMask = flagz;
		}

		/// <summary>
		/// Deactivates the object of every camera that has no DebugConsole on it. It then parents a
		/// new camera to the Alien:Tail12 object, 0.2 units up and turned 90 degrees around its own
		/// y axis. A depth of 100 draws this camera above cameras with lower depth.
		/// </summary>
		public static void SetTailCam(string[] arg)
		{
			
			Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>();
			foreach (var cam in cams)
			{
				if ( cam.GetComponent<DebugConsole>() )
				{
					continue;
				}
				cam.gameObject.SetActive(false);
			}

			GameObject tTrans = GameObject.Find("Alien:Tail12");

			GameObject tailCam = new GameObject("tailcam");
			tailCam.transform.parent = tTrans.transform;
			tailCam.transform.ZeroOutTransform();
			tailCam.transform.localPosition = new Vector3(0.0f, 0.2f, 0.0f);
			tailCam.transform.Rotate(0.0f, 90.0f, 0.0f, Space.Self);
			Camera cCom = tailCam.AddComponent<Camera>();
			cCom.depth = 100.0f;
		}
		/// <summary>
		/// Deactivates the cameras in the same way as tailcam. The new camera sits 20 units up,
		/// looks toward the world point (0, -1, 0), which is straight down, and is tagged
		/// MainCamera so Camera.main returns it.
		/// </summary>
		public static void TryToggleAltFreeCam(string[] arg)
		{
			Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>();
			foreach (var cam in cams)
			{
				if ( cam.GetComponent<DebugConsole>() )
				{
					continue;
				}
				cam.gameObject.SetActive(false);
			}

			TouchCameraTraversor tetra = new GameObject("altfreecam").AddComponent<TouchCameraTraversor>();
			tetra.gameObject.AddComponent<Camera>();
			tetra.transform.position = Vector3.up * 20.0f;
			tetra.transform.LookAt( Vector3.down );
			tetra.gameObject.tag = "MainCamera";
		}

        /// <summary>
        /// Both handlers ignore their argument, so passing null is enough here.
        /// </summary>
        public static void BatchAndKillLights(string[] arg)
        {
            TryBatchGraphicsRoots(null);
            ToggleAllLights(null);
            
        }

        /// <summary>
        /// Cached because FindObjectsOfType skips lights whose objects are inactive. The cache lets
        /// the next toggle find and re-enable the lights it switched off. The list is rebuilt when
        /// it is null or holds a destroyed light.
        /// </summary>
        static List<Light> lightsCached = null;
		public static void ToggleAllLights(string[] arg)
		{
            if ( lightsCached == null || lightsCached.Any( x => x == null ) )
            {
                var itesk = GameObject.FindObjectsOfType<Light>();
                lightsCached = itesk.ToList();
            }

            lightsCached.RemoveAll( x => x == null );
            foreach (var lt in lightsCached)
            {
                // Each light object flips its own state, so lights that were in mixed states stay
                // mixed.
                lt.gameObject.SetActive(!lt.gameObject.activeSelf);
            }
		}
		/// <summary>
		/// Batches each GraphicsRoot separately and logs how many milliseconds each Combine call
		/// took.
		/// </summary>
		public static void TryBatchGraphicsRoots(string[] arg)
		{
			GraphicsRoot[] gRoots = GameObject.FindObjectsOfType<GraphicsRoot>();
			foreach (var gRoot in gRoots)
			{
				Stopwatch sw = Stopwatch.StartNew();
				StaticBatchingUtility.Combine( gRoot.gameObject );
				DrarenixImportantLog.Log("StaticBatchingUtility.Combine for " + gRoot + 
					":" + sw.ElapsedMilliseconds +  " ms", 5.0f, false);
			}
		}		
		public static void ToggleBPMViz(string[] arg)
		{
			List<BPMVisualizer> bpms = FindUtilities.FindComponentsOfType<BPMVisualizer>(-1);
			// these things are designed to be active or turned on/off dynamically depending on situation
			// ergo, no bothering with disableActivated, just retoggle all
			bool onOff = bpms[0].gameObject.activeSelf;
			foreach (var bpm in bpms)
			{
				bpm.gameObject.SetActive(!onOff);
			}
		}
		/// <summary>
		/// Flips the static switch that BPMVisualizer reads to decide whether to draw its extra
		/// information.
		/// </summary>
		public static void ToggleBPMExtra(string[] arg)
		{
			BPMVisualizer.doDrawExtraStuff = !BPMVisualizer.doDrawExtraStuff;
		}

		/// <summary>
		/// A value that isn't a number is ignored silently, but a missing second word throws. For
		/// example, "t 0.5" runs the game at half speed, and 0 pauses anything driven by scaled
		/// time.
		/// </summary>
		public static void SetTimeScale(string[] arg)
        {
            float timeScale;
            if (float.TryParse(arg[1], out timeScale))
            {
                Time.timeScale = timeScale;
                MendelTools.DebugConsole.AddMessage("TimeScale set to: " + timeScale);
            }
        }

        /// <summary>
        /// The integer is passed to SetQualityLevel as an index into the project's list of quality
        /// levels.
        /// </summary>
        public static void SetQualitySetting(string[] args)
        {
            int quality;
            if (int.TryParse(args[1], out quality))
            {
                QualitySettings.SetQualityLevel(quality);
                MendelTools.DebugConsole.AddMessage("Quality set to: " + quality);
            }
        }
        /// <summary>
        /// Set by any successful vsync or targframerate command and never cleared in this code, so
        /// other code can tell that a manual setting was made.
        /// </summary>
        public static bool vsyncOrTargetFrameRateBeenDebugOverridden = false;
        /// <summary>
        /// vSyncCount 0 turns vertical sync off, 1 waits for every vertical blank and 2 waits for
        /// every second one.
        /// </summary>
        public static void SetVSYNC(string[] args)
        {
            int vsynCout;
            if (int.TryParse(args[1], out vsynCout))
            {
                QualitySettings.vSyncCount = vsynCout;
                MendelTools.DebugConsole.AddMessage("VSYNC set to: " + vsynCout);

                vsyncOrTargetFrameRateBeenDebugOverridden = true;
            }
        }
        /// <summary>
        /// Like vsync, this only writes the setting and raises the override flag when the second
        /// word parses as an integer.
        /// </summary>
        public static void SetTargetFrameRate(string[] args)
        {
            int targFrameNew;
            if (int.TryParse(args[1], out targFrameNew))
            {
                Application.targetFrameRate = targFrameNew;
                MendelTools.DebugConsole.AddMessage("targetFrameRate set to: " + targFrameNew);

                vsyncOrTargetFrameRateBeenDebugOverridden = true;
            }
        }

        /// <summary>
        /// Destroys every component on the AmandaView_Camera object except the Camera, which
        /// removes any effects stacked on it.
        /// </summary>
        public static void KillAmandaViewEffects(string[] args)
        {
            GameObject amanda = GameObject.Find("AmandaView_Camera");
            Component[] comps = amanda.GetComponents<Component>();
            foreach (var ggg in comps)
			{
                if ( ggg as Camera )
				{
					continue;
				}
                UnityEngine.Object.Destroy( ggg );
			}
        }

        /// <summary>
        /// The second word chooses what to remove from MapCamera: 0 removes the post-processing
        /// behaviour, 1 the VHS tracking filter, 2 the arcade TV filter, and 100 all three.
        /// </summary>
        public static void KillMapViewEffs(string[] args)
        {
			int intToUse = int.Parse(args[1]);
			GameObject map = GameObject.Find("MapCamera");
			bool allKill = intToUse == 100;
			if ( intToUse == 0 || allKill )
			{
				UnityEngine.Object.Destroy( map.GetComponent< PostProcessingBehaviour >() );
			}
			if ( intToUse == 1 || allKill )
			{
				UnityEngine.Object.Destroy( map.GetComponent< CameraFilterPack_VHS_Tracking >() );
			}
			if ( intToUse == 2 || allKill )
			{
				UnityEngine.Object.Destroy( map.GetComponent< CameraFilterPack_TV_ARCADE_2 >() );
			}
        }

		/// <summary>
		/// For example, "rs 0.5" stores a scale of 0.5 for the converters and raises
		/// regenDrtcConverttorsFlag.
		/// </summary>
		public static void SetRenderingScale(string[] args)
		{
			float renderScaleToSet = float.Parse(args[1]);
			DirectRenderCameraToRenderTexConvertor.resolutionScaleTouse = renderScaleToSet;
			DrarenixRuntimeOptimizer.regenDrtcConverttorsFlag = true;
		}

        /// <summary>
        /// Destroys the first component on the rendering main camera that is neither a Camera nor a
        /// Transform. Repeated calls therefore strip the camera's effects one at a time, in
        /// component order.
        /// </summary>
        public static void KillSecCamEffs(string[] args)
        {
            Camera mainCamComp = MendelTools.GameViewController.GetRenderingMainCamera();
            Component compToTouse = mainCamComp.GetComponents<Component>().FirstOrDefault(x => !(x as Camera) && !(x as Transform));
			MendelTools.DebugConsole.AddMessage("destroying" + compToTouse);
			UnityEngine.Object.Destroy(compToTouse);
        }
        /// <summary>
        /// Created from a prefab on the first fpsview call and reused after that.
        /// </summary>
        public static GameView DebugFPSView;

        /// <summary>
        /// If the debug view is already showing, control goes back to the menu with no view, or to
        /// the Amanda view during gameplay. Otherwise the DebugFirstPerson resource is instantiated
        /// once, placed at (0, 1, 0) with no rotation, and shown.
        /// </summary>
        public static void ToggleDebugFPSViewer(string[] args)
        {
            //if the debug fps view is selected as current view
            if (DebugFPSView != null && MendelTools.GameViewController.CurrentView == DebugFPSView)
            {
                //Show back main view gameview
                if (GameInstance.Current.IsMenuScene)
                {
                    MendelTools.GameViewController.SetView(null);
                }
                else
                {
                    MendelTools.GameViewController.FindAndSetAmandaView();
                }
                MendelTools.DebugConsole.AddMessage("Toggled Debug FPS Move = off");
            }
            //else if the debug fps camera is not created
            else
            {
                if (DebugFPSView == null)
                {
                    GameObject dfpsCam = Resources.Load("Debug/DebugFirstPerson") as GameObject;
                    if (dfpsCam != null)
                    {
                        dfpsCam = UnityEngine.Object.Instantiate<GameObject>(dfpsCam);
                        DebugFPSView = dfpsCam.GetComponent<GameView>();
                        DebugFPSView.transform.position = Vector3.up;
                        DebugFPSView.transform.rotation = Quaternion.identity;
                    }
                    else
                    {
                        Debug.LogError(LogText.Gameplay("Resource missing for DebugFirstPerson"));
                    }
                }
                // the debug fps camera should exist here

                DebugFPSView.ShowGameView();

                MendelTools.DebugConsole.AddMessage("Toggled Debug FPS Move = On");
            }
        }
	}
}
