/*
 * Applies one-off scene adjustments and per-frame camera, quality and frame-rate enforcement at
 * runtime. Each instance runs RunOptimizations once (in the editor while O is held, or
 * automatically when autoRun is set). That pass strips layers from lights and probes, optionally
 * switches off grain, runs the programmatic static batching and picks a UI scale.
 * MainRenderingCameraCheck runs every frame to keep settings in line with player options and to
 * attach a DirectRenderCameraToRenderTexConvertor to the main camera. Most switches are public
 * static fields, so they are shared by all instances and can be flipped by other code.
 * PreWarmingAllCameras is a separate coroutine that renders monitor and, optionally, cinematic
 * cameras once ahead of time.
 */
using TMPro;
using TalvaTix;
using TalvaTix.UI;
using TalvaTix.Utilities;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

using UnityEngine.Rendering;
using UnityEngine.PostProcessing;



public class DrarenixRuntimeOptimizer : MonoBehaviour
{
    /// <summary>
    /// When true, MainRenderingCameraCheck forces the main camera's rendering path to
    /// globalOverridingRenderingPath on every frame where the two differ.
    /// </summary>
    public static bool renderingPathBeenOverridden = false;

    /// <summary>
    /// Layer removed from every light's and reflection probe's culling mask in RunOptimizations,
    /// alongside TOUCH_ELEMENT.
    /// </summary>
    public const string MINIMAP_GRAPHICS_LAYER_NAME = "Default";

    /// <summary>
    /// Per-instance guard so RunOptimizations does its work only once per component, even though
    /// Update keeps calling it.
    /// </summary>
    bool optsBeenRun = false;

    void Start()
    {
        // Switches the test camera off and turns the other cameras on; does nothing if no object
        // named drarenixTestcameraDontTouch exists.
        ToggleTestCameraTo(false);
        DirectRenderCameraToRenderTexConvertor.StaticInit();
    }
    void Update()
    {
        // With autoRun at its default of true this fires every frame; the optsBeenRun guard inside
        // keeps the work to a single pass.
        if ((Application.isEditor && Input.GetKey(KeyCode.O)) || autoRun)
        {
            RunOptimizations();
        }
        // Runs every frame, whether or not the one-off optimizations have happened yet.
        MainRenderingCameraCheck();
    }

    private void RunOptimizations()
    {
        // Returns without setting optsBeenRun, so the pass can still run on a later call.
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (optsBeenRun)
        {
            return;
        }


        print("DrarenixRuntimeOptimizer.RunOptimizations");
        Aslog.StartIntervalTimer("DrarenixRuntimeOptimizer.RunOptimizations");

        //make sure lights and reflprobes dont apply to tutors
        Light[] lights = FindObjectsOfType<Light>();
        foreach (Light lightObj in lights)
        {
            // The &= ~mask form clears only that layer's bit and keeps the rest. Example: a mask
            // of -1 (everything) minus Default (bit 0, mask 1) leaves every layer but 0.
            lightObj.cullingMask &= ~LayerMask.GetMask(MINIMAP_GRAPHICS_LAYER_NAME);
            lightObj.cullingMask &= ~LayerMask.GetMask("TOUCH_ELEMENT");
        }
        Aslog.TimerInterval("Lights");

        ReflectionProbe[] reflprobes = FindObjectsOfType<ReflectionProbe>();

        foreach (ReflectionProbe reflprobeObj in reflprobes)
        {
            reflprobeObj.cullingMask &= ~LayerMask.GetMask(MINIMAP_GRAPHICS_LAYER_NAME);
            reflprobeObj.cullingMask &= ~LayerMask.GetMask("TOUCH_ELEMENT");
        }
        Aslog.TimerInterval("reflprobes");

        //make sure map parts with a quickOutline dont ruin objects
        {
            // Only outlines whose object names contain one of these substrings are affected;
            // string.Contains matches case-sensitively.
            var queryResult =
                from comp in FindObjectsOfType<QuickOutline>()
                where comp.name.Contains("airduck") || comp.name.Contains("map_") || comp.name.Contains("room_cube")

                select comp;

            foreach (QuickOutline outlineObj in queryResult)
            {
                MeshRenderer mr = outlineObj.GetComponent<MeshRenderer>();

                // Turning probe usage off stops these map parts from sampling reflection probes.
                mr.reflectionProbeUsage = ReflectionProbeUsage.Off;
            }


        }
        Aslog.TimerInterval("mapPartAvoidSideEffs");

        //avoid this breaking during builds where it wont be needed (or should revert to prev state) we dont want to accidentally mem a stateful object
        GameObject navmeshEnv = GameObject.Find("navmesh_environment");
        if(navmeshEnv != null)
        {
            // Deactivated rather than destroyed, so the object stays in the scene with its state.
            navmeshEnv.gameObject.SetActive(false);
        }

        // Edits the profile asset each camera references directly, so any other camera sharing
        // that profile loses grain too; NukePotentiallyBadEffectsFromCamera instead works on a
        // copy.
        if(MendelDebug.autoDisableGrain)
        {
            List<Camera> cams = FindUtilities.FindComponentsOfType<Camera>();
            foreach (Camera cam in cams)
            {
                PostProcessingBehaviour postProcessor = cam.GetComponent<PostProcessingBehaviour>();
                if(postProcessor == null)
                {
                    continue;
                }
                
                PostProcessingProfile prof = postProcessor.profile;
                if (prof == null)
                {
                    continue;
                }

                prof.grain.enabled = false;
            }
        }
        Aslog.TimerInterval("navmeshEnv_plus_graincheck");



        


        // Both stacked ifs must hold: batching is enabled, and the current level exists and is a
        // gameplay level.
        if (doRunDefaultProgrammaticStaticBatcings)
        if (GameInstance.Current.CurrentLevel != null && GameInstance.Current.CurrentLevel.IsGameplayLevel)
        {
            RunDefaultProgrammaticStaticBatching();
        }
        // Stack traces stay on in the editor and in builds where ShowStackTracesWhileLogging is
        // set; otherwise they are dropped for Log, Warning and Error.
        if (!DrarenixImportantLog.ShowStackTracesWhileLogging && !Application.isEditor)
        {
            SetGlobalStackTraceLogType(StackTraceLogType.None);
        }
        Aslog.TimerInterval("SetGlobalStackTraceLogType");
        Aslog.StopIntervalTimer();



        // Static flag, so the screen-size measurement happens once per process; later passes reuse
        // uiScaleModSetTo, which RunUIScalingTo may also have changed.
        if(!uiScalingInitialCheckBeenRan)
        {
             // Converts pixels to inches; if Screen.dpi reports 0 the float divisions give
             // infinity and the device is treated as large.
             float physWidth = Screen.width / Screen.dpi;
             float physHeight = Screen.height / Screen.dpi;
             Vector2 screenDims = new Vector2(physWidth, physHeight);
             // Diagonal in inches, equal to screenDims.magnitude. Example: 1080x1920 at 400 dpi
             // gives 2.7 by 4.8 inches, a diagonal of about 5.51, so UI scaling turns on; 6 inches
             // or more leaves it off.
             float screenSize = Mathf.Sqrt((Mathf.Pow(screenDims.x, 2f)) + (Mathf.Pow(screenDims.y, 2f)));
             uiScaleModSetTo = screenSize < 6f;
             Debug.Log("dpi:" + Screen.dpi + " screenDims:" + screenDims + " screenSize:" + screenSize + " magn:" + screenDims.magnitude);
             uiScalingInitialCheckBeenRan = true;
        }

        RunUIScalingTo(uiScaleModSetTo);

        optsBeenRun = true;
    }

    /// <summary>
    /// Defaults to true, so every active instance runs its optimizations on its first Update.
    /// </summary>
    public static bool autoRun = true;
    /// <summary>
    /// Gates the final step of MainRenderingCameraCheck, which attaches a convertor to the main
    /// camera.
    /// </summary>
    public static bool doConvertDirectRenderCamsToUseRenderTex = true;
    /// <summary>
    /// Applied to the main camera every frame, so with the default of false its occlusion culling
    /// is kept off.
    /// </summary>
    public static bool occlusionCullingGloballyOn = false;

    public static bool doRunDefaultProgrammaticStaticBatcings = true;

    
    public static RenderingPath globalOverridingRenderingPath = RenderingPath.DeferredShading;
    

    
    /// <summary>
    /// Coroutine, so it must be driven by StartCoroutine. It optionally warms a shader variant
    /// collection, then activates each collected camera, renders it once by hand and deactivates
    /// it. Between steps it waits framesToWaitBetweenCamPrewarmOps frames to spread the cost over
    /// several frames.
    /// </summary>
    public static System.Collections.IEnumerator PreWarmingAllCameras()
    {
        Debug.Log("PreWarmingAllCameras start");
        Aslog.StartIntervalTimer("PreWarmingAllCameras");

        if(doPreWarmShadersWhileLoading)
        {
            Aslog.StartIntervalTimer("ShaderPrewarm");

            Aslog.TimerInterval("start ShaderVariantCollection load");

            ResourceRequest svRequest = Resources.LoadAsync("PelvebexShaderVariantsDump", typeof(ShaderVariantCollection));
            // Polls once per frame until the asynchronous load finishes.
            while (!svRequest.isDone)
            {
                yield return null;
            }

            // Null if Resources holds no ShaderVariantCollection under that name.
            ShaderVariantCollection shaderVariantCollection = svRequest.asset as ShaderVariantCollection;

            Aslog.TimerInterval("ShaderVariantCollection load");
            yield return null;

            shaderVariantCollection.WarmUp();
            Aslog.TimerInterval("ShaderVariantCollection WarmUp");
            yield return null;
            yield return null;

            Aslog.StopIntervalTimer();
        }


        //Make active so they render once now to force shaders to load into mem and kill reflections
        //then disable them so they dont render in the main game

        RenderTexture tempRT = null;
        if(prewarmRendMonitorCamerasToRTInstead)
        {
            // One small temporary target shared by all cameras and released after the loop; 32x32
            // keeps the throwaway renders cheap.
            tempRT = RenderTexture.GetTemporary(32, 32);
        }
       
        
        // With the default of 1, each of these loops waits exactly one frame; 0 skips waiting.
        for (int i = 0; i < framesToWaitBetweenCamPrewarmOps; i++)
        {
            yield return null;
        }
        

        Debug.Log("PreWarmingAllCameras: Toggling some cameras on and off now to avoid spikes later. use RT:"+ prewarmRendMonitorCamerasToRTInstead);


        List<Camera> camerasToPreWarm = new List<Camera>();


        // FindObjectsOfType returns only monitors on active objects.
        TalvaTix.MonitorCamera[] monitorCams = Object.FindObjectsOfType<TalvaTix.MonitorCamera>();
        foreach (MonitorCamera monCam in monitorCams)
        {
            camerasToPreWarm.Add(monCam.CameraComponent);
        }


        if(preWarmSpecialCinematicCamerasToo)
        {
            List<SpecialIntroCinematicCamera> specCams = FindUtilities.FindComponentsOfType<SpecialIntroCinematicCamera>(-1);
            foreach (SpecialIntroCinematicCamera specCam in specCams)
            {
                camerasToPreWarm.Add(specCam.GetComponent<Camera>());
            }
        }
        

        foreach (Camera cam in camerasToPreWarm)
        {
            if (debugCameraPreWarmRequireInteraction)
            {
                // Debug stepping: holds the coroutine one frame at a time until a touch or left
                // mouse press; a held press steps through every camera without pausing.
                while (true)
                {
                    DrarenixImportantLog.Log("PreWarmingAllCameras PRESS TO STEP, next cam:\n\t" + DrarenixMendelUtils.GetHieararchyPath(cam.transform), 0.001f);

                    if ((Input.touchCount > 0 || Input.GetMouseButton(0)))
                    {
                        break;
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }


            // Recorded only for the optional restore further down.
            bool originalActiveState = cam.gameObject.activeSelf;

            // Activating the object lets the camera and its components initialise before the
            // manual render.
            cam.gameObject.SetActive(true);

            for (int i = 0; i < framesToWaitBetweenCamPrewarmOps; i++)
            {
                yield return null;
            }

            Aslog.TimerInterval("PreWarmingAllCameras before " + DrarenixMendelUtils.GetHieararchyPath(cam.transform));

            Aslog.TimerInterval("PreWarmingAllCameras "+cam.name+" SetActive(false) + 1 frame");

            Debug.Log("PreWarmingAllCameras: Manually trying to render with camera " + cam);
            Stopwatch timer = Stopwatch.StartNew();

            RenderTexture targBefore = null;
            if(prewarmRendMonitorCamerasToRTInstead)
            {
                targBefore = cam.targetTexture;
                // Points the camera at the temporary texture so the render does not draw into its
                // real target; the old target is put back right after.
                cam.targetTexture = tempRT;
            }
            // Camera.Render draws one frame immediately, which makes the camera's shaders and
            // resources load now rather than during play.
            cam.Render();

            Debug.Log("Manually rendering with camera " + cam + " took " + timer.ElapsedMilliseconds + "ms");
            Aslog.TimerInterval("PreWarmingAllCameras "+cam.name+" Render + 1 frame");

            if (prewarmRendMonitorCamerasToRTInstead)
            {
                cam.targetTexture = targBefore;
            }
            
            for (int i = 0; i < framesToWaitBetweenCamPrewarmOps; i++)
            {
                yield return null;
            }

            bool postOnStateToSet = false;
            // The static flag is cleared just before it is tested, so each camera's object always
            // ends up inactive whatever its earlier state, and the flag stays false afterwards.
            setCamerasToOriginalActiveStateWhilePrewarming = false;
            if(setCamerasToOriginalActiveStateWhilePrewarming)
            {
                postOnStateToSet = originalActiveState;
            }
            cam.gameObject.SetActive(postOnStateToSet);

            Aslog.TimerInterval("PreWarmingAllCameras "+cam.name+" SetActive(true) + 1 frame");

            for (int i = 0; i < framesToWaitBetweenCamPrewarmOps; i++)
            {
                yield return null;
            }
        }

        if (prewarmRendMonitorCamerasToRTInstead)
        {
            // Released only when it was taken, matching the GetTemporary call above.
            RenderTexture.ReleaseTemporary(tempRT);
        }

        Debug.Log("PreWarmingAllCameras: DONE");
        Aslog.StopIntervalTimer();

        yield break;
    }

    /// <summary>
    /// Static tuning switches, read each time PreWarmingAllCameras uses them.
    /// </summary>
    public static bool prewarmRendMonitorCamerasToRTInstead = true;
    public static int framesToWaitBetweenCamPrewarmOps = 1;
    public static bool debugCameraPreWarmRequireInteraction = false;
    public static bool setCamerasToOriginalActiveStateWhilePrewarming = false;
    public static bool preWarmSpecialCinematicCamerasToo = false;
    public static bool doPreWarmShadersWhileLoading = false;

    public static bool isRunningCameraPreWarming = false;




    //dont want to modify prefabs
    public static bool dontAddDrtcToHaldinCam = false;
    public static bool dontAddDrtcToAmandaFramesCam = false;
    /// <summary>
    /// In the PROTO_MAIN scene only, gives cinematic cameras a
    /// DirectRenderCameraToRenderTexConvertor and enables each camera that gets one. A camera is
    /// skipped when it is one of the two named cameras and its skip flag is set. Cameras that
    /// already have a convertor are left as they are. Any exception is logged, not rethrown.
    /// </summary>
    public static void HaldinCamHackCheck()
    {
        string sceneName = SceneManager.GetActiveScene().name;

        if (sceneName == "PROTO_MAIN")
        {
            try
            {
                List<SpecialIntroCinematicCamera> specCams = FindUtilities.FindComponentsOfType<SpecialIntroCinematicCamera>(-1);

                foreach (SpecialIntroCinematicCamera specCam in specCams)
                {
                    if (dontAddDrtcToAmandaFramesCam && specCam.name == "UICamera_amandaFrames")
                    {
                        continue;
                    }

                    if (dontAddDrtcToHaldinCam && specCam.name == "UICamera_haldintexts")
                    {
                        continue;
                    }

                    Camera cam = specCam.GetComponent<Camera>();
                    if (cam.GetComponent<DirectRenderCameraToRenderTexConvertor>() == null)
                    {
                        cam.gameObject.AddComponent<DirectRenderCameraToRenderTexConvertor>();
                        cam.enabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("HaldinCamHackCheck crash! " + e);
            }
        }
    }

    public static bool uiScaleModSetTo = false;
    public static bool uiScalingInitialCheckBeenRan = false;
    /// <summary>
    /// Stores the choice so later RunOptimizations passes reapply it, then pushes it to every
    /// SimpleUIScalerComponent found.
    /// </summary>
    public static void RunUIScalingTo(bool scaleTo)
    {
        uiScaleModSetTo = scaleTo;

        List<SimpleUIScalerComponent> scalers = FindUtilities.FindComponentsOfType<SimpleUIScalerComponent>(-1);
        foreach (SimpleUIScalerComponent scaler in scalers)
        {
            scaler.Scale(scaleTo);
                
        }
    }

    /// <summary>
    /// Moves every MotionTrackerZone and PoweredDoor under two newly created root objects between
    /// the outline batching and the map-part batching. They therefore sit outside their old
    /// hierarchy when RunStaticBatchMapParts runs. Each call creates a fresh pair of roots.
    /// </summary>
    private void RunDefaultProgrammaticStaticBatching()
    {
        MendelDebug.RunStaticBatchOnOutLines(new string[]{}); 

        Aslog.TimerInterval("RunDefaultProgrammaticStaticBatching RunStaticBatchOnOutLines");

        MotionTrackerZone[] mtzs = FindObjectsOfType<MotionTrackerZone>();

        Transform createdMTZRoot = (new GameObject("createdMTZRoot")).transform;
        foreach (MotionTrackerZone mtz in mtzs)
        {
            // Assigning transform.parent keeps the world position, so the objects do not visibly
            // move.
            mtz.transform.parent = createdMTZRoot;
        }
        Aslog.TimerInterval("RunDefaultProgrammaticStaticBatching moveMtzes");

        PoweredDoor[] doors = FindObjectsOfType<PoweredDoor>();

        Transform createdPoweredDoorsRoot = (new GameObject("createdPoweredDoorsRoot")).transform;
        foreach (PoweredDoor door in doors)
        {
            door.transform.parent = createdPoweredDoorsRoot;
        }

        Aslog.TimerInterval("RunDefaultProgrammaticStaticBatching movedoors");

        MendelDebug.RunStaticBatchMapParts(new string[]{}); 

        Aslog.TimerInterval("RunDefaultProgrammaticStaticBatching RunStaticBatchMapParts");
    }

    public static void SetGlobalStackTraceLogType(StackTraceLogType inType)
    {
        Debug.Log("SetGlobalStackTraceLogType " + inType);

        // The Assert and Exception log types keep their current setting.
        Application.SetStackTraceLogType(LogType.Log, inType);
        Application.SetStackTraceLogType(LogType.Warning, inType);
        Application.SetStackTraceLogType(LogType.Error, inType);
    }

    [ContextMenu("ToggleTestCamera")]
    public void ToggleTestCamera()
    {
        ToggleTestCameraTo(false, false);
    }
    /// <summary>
    /// When careAboutToggleVal is false, the requested value is ignored and the test camera's
    /// enabled state is flipped instead. Every other cached camera gets the opposite state, so
    /// either the test camera or the others render.
    /// </summary>
    public void ToggleTestCameraTo(bool inToggleTo, bool careAboutToggleVal = true)
    {
        GameObject go = GameObject.Find("drarenixTestcameraDontTouch");
        if(go == null)
        {
            return;
        }
        var testcam = go.GetComponent<Camera>();

        bool newToggle = inToggleTo;
        if (!careAboutToggleVal) {
            newToggle = !testcam.enabled;
        }

        testcam.enabled = newToggle;

        // The camera list is captured on the first call and reused, so cameras created later are
        // not toggled.
        if (prevcams == null)
        {
            prevcams = FindObjectsOfType<Camera>().ToList();
        }

        foreach (Camera cam in prevcams)
        {
            if (cam == testcam)
            {
                continue;
            }
            cam.enabled = !newToggle;
        }
    }

    List<Camera> prevcams;

    /// <summary>
    /// Per-frame entry point: applies the resolution, UI mode, frame-rate and quality checks first,
    /// then adjusts the current main rendering camera, returning after the global checks if there
    /// is none.
    /// </summary>
    static void MainRenderingCameraCheck()
    {
        ScreenResChangeAndDynRTCheck();

        UIModeCheck();

        FPSLimitingCheck();

        QualityPresetCheck();

        Camera cam = MendelTools.GameViewController.GetRenderingMainCamera();
        if (cam == null)
        {
            return;
        }

       // try any things we want to do to the cams first

       if(cam.useOcclusionCulling != occlusionCullingGloballyOn)
        {
            cam.useOcclusionCulling = occlusionCullingGloballyOn;
        }

        // Assigns only when different, so the logs appear once per change, not every frame;
        // actualRenderingPath shows the path the camera really ended up using.
        if (renderingPathBeenOverridden && cam.renderingPath != globalOverridingRenderingPath)
        {
            Debug.Log("renderingPathBeenOverridden: Setting rendering path of " + cam + " to " + globalOverridingRenderingPath);
            cam.renderingPath = globalOverridingRenderingPath;
            Debug.Log("renderingPathBeenOverridden: tried to set+" + globalOverridingRenderingPath + ", actualRenderingPath:" + cam.actualRenderingPath);
        }

       MakeSureHaveNoPotentiallyBreakingEffects(cam);
        // While the level-complete view is shown, no convertor is added to the camera.
        if (LevelCompleteView.levelCompleteViewISVisible)
        {
            return;
        }

        //then ensure that the surviving cameras are correctly impplemented

        if (!doConvertDirectRenderCamsToUseRenderTex)
        {
            return;
        }

        if (cam != null)
        {
            // Only cameras drawing straight to the screen need a convertor; a camera with a target
            // texture is skipped.
            if (cam.targetTexture == null)
            {
                // LastCamConvert caches the convertor of the last main camera. GetComponent runs
                // only when the main camera changes or the cached convertor was destroyed, because
                // a destroyed Unity object compares equal to null.
                if (LastCamConvert == null || LastCamConvert.cam != cam)
                {
                    LastCamConvert = cam.GetComponent<DirectRenderCameraToRenderTexConvertor>();
                    if (LastCamConvert == null)
                    {
						// Leaves LastCamConvert null, so the lookup repeats every frame until this
						// view is gone.
						if(MendelTools.GameViewController.CurrentView != null && MendelTools.GameViewController.CurrentView.name == "LevelCompleteGameView") {
							return;
						}

                        print("adding DirectRenderCameraToRenderTexConvertor to " + cam);
                        LastCamConvert = cam.gameObject.AddComponent<DirectRenderCameraToRenderTexConvertor>();
                    }
                }
            }
        }
    }

    static void MakeSureHaveNoPotentiallyBreakingEffects(Camera inCamToCheck)
    {

        bool doCheck = CheckShouldDisableBadEffects();
        if(!doCheck)
        {
            return;
        }


        // The set handles each camera at most once while the check is true; a camera met while the
        // check was false is handled later if the check turns true.
        if (!camerasCheckedForBadEffects.Contains(inCamToCheck))
        {
            NukePotentiallyBadEffectsFromCamera(inCamToCheck);//can be slowish - not till we get thumbs up from the lvl 1 QA - then it should be fine

            camerasCheckedForBadEffects.Add(inCamToCheck);
        }

    }

    static void NukePotentiallyBadEffectsFromCamera(Camera inCamToCheck)
    {
        
        PostProcessingBehaviour ppb = inCamToCheck.GetComponent<PostProcessingBehaviour>();
        if (ppb == null)
        {
            return;
        }
        if (ppb.profile == null)
        {
            return;
        }

        

        if (ppb.profile.grain != null)
        {
            string warnStr = "POTENTIALLY BREAKING EFFECTS IN USE - COPYING PostProcessingProfile of " + inCamToCheck + " AND DISABLING GRAIN";
            Debug.LogWarning(warnStr);

            // Gives the camera its own copy of the profile, so the shared asset keeps its grain
            // and only the copy is changed.
            ppb.profile = (PostProcessingProfile)Instantiate(ppb.profile);

            ppb.profile.grain.enabled = false;
        }
        
    }

    public static HashSet<Camera> camerasCheckedForBadEffects = new HashSet<Camera>();



    static DirectRenderCameraToRenderTexConvertor LastCamConvert = null;


    public static bool doAutoDisablePotentiallyBreakingScreenEffects = true;
    static bool shouldDisableBadEffectsChecked = false;
    static bool shouldDisableBadEffectsCachedResult = false;
    /// <summary>
    /// Returns false when the master switch is off. Otherwise it is true if the map has been
    /// running slow or low-quality mode is on. Failing both, it is true only on non-iPhone
    /// platforms reporting under 500 MB of graphics memory: an Android device with 256 MB gets
    /// true, one with 2048 MB gets false.
    /// </summary>
    static bool CheckShouldDisableBadEffects()
    {
        if (!doAutoDisablePotentiallyBreakingScreenEffects)
        {
            return false;
        }

        if (MapGameView.BeenRunningSlow)
        {
            return true;
        }

        if (MendelTools.SaveSystem.PlayerData.GameSettings.lowQualityMode) {
            return true;
        }

        if (!shouldDisableBadEffectsChecked)
        {
            shouldDisableBadEffectsCachedResult = Application.platform != RuntimePlatform.IPhonePlayer && SystemInfo.graphicsMemorySize < 500;
        }

        return shouldDisableBadEffectsCachedResult;
    }

    static void QualityPresetCheck()
    {
        // Low-quality mode maps to quality level 0, otherwise 3, both indices into the project's
        // quality level list; the level is set only when it differs, so running this every frame
        // is cheap.
        int desiredPreset = -1;

        if (MendelTools.SaveSystem.PlayerData.GameSettings.lowQualityMode)
        {
            desiredPreset = 0;
        }
        else
        {
            desiredPreset = 3;
        }

        if (QualitySettings.GetQualityLevel() != desiredPreset)
        {
            Debug.Log("Set Quality preset to " + desiredPreset);
            QualitySettings.SetQualityLevel(desiredPreset);
        }
    }

    public static bool uiManagerUseRenderCamera = true;
    /// <summary>
    /// Starts equal to the default of uiManagerUseRenderCamera, so nothing changes until that field
    /// is flipped.
    /// </summary>
    static bool prev_uiManagerUseRenderCamera = true;//bool global def assumed
    public static void UIModeCheck()
    {
        if(uiManagerUseRenderCamera != prev_uiManagerUseRenderCamera)
        {
            prev_uiManagerUseRenderCamera = uiManagerUseRenderCamera;

            Canvas[] canvs = MendelTools.UIManager.GetComponentsInChildren<Canvas>();
            foreach(Canvas canv in canvs)
            {
                // Camera mode draws the canvases through the UI manager's camera; overlay mode
                // draws them without it, so that camera is disabled to match.
                canv.renderMode = uiManagerUseRenderCamera ? RenderMode.ScreenSpaceCamera : RenderMode.ScreenSpaceOverlay;
            }

            MendelTools.UIManager.GetComponent<Camera>().enabled = uiManagerUseRenderCamera;

            if(!uiManagerUseRenderCamera)
            {
                FindUtilities.FindComponentsOfType<PauseMenuView>().First().transform.parent.GetComponent<Canvas>().sortingOrder = 5;//eg so we get the cursor in front
            }
        }
    }

    /// <summary>
    /// Does nothing once the debug override is set. Otherwise it forces vSync off, since on desktop
    /// platforms Unity ignores targetFrameRate while vSyncCount is nonzero. It then caps the frame
    /// rate at 30 when the player limits FPS, or 144 otherwise.
    /// </summary>
    public static void FPSLimitingCheck()
    {
        if (MendelDebug.vsyncOrTargetFrameRateBeenDebugOverridden)
        {
            return;
        }

        int desiredVSync = 0;
        int desiredTagetFramerate = -1;

        if (MendelTools.SaveSystem.PlayerData.GameSettings.limitFPS)
        {
            desiredTagetFramerate = 30;
        }
        else
        {
            desiredTagetFramerate = 144;
        }

        if (QualitySettings.vSyncCount != desiredVSync)
        {
            Debug.Log("FPSLimitingCheck: Setting vSyncCount to " + desiredVSync);
            QualitySettings.vSyncCount = desiredVSync;

        }

        if (Application.targetFrameRate != desiredTagetFramerate)
        {
            Debug.Log("FPSLimitingCheck: Setting targetFrameRate to " + desiredTagetFramerate);
            if(desiredTagetFramerate == 144)
            {   
                Debug.Log("mustard space");
            }

            Application.targetFrameRate = desiredTagetFramerate;
        }
    }

    /// <summary>
    /// Destroys every DirectRenderCameraToRenderTexConvertor when the screen size differs from the
    /// previous call or regenDrtcConverttorsFlag is set, so MainRenderingCameraCheck adds a fresh
    /// one to the main camera. The first call only records the size.
    /// </summary>
    static void ScreenResChangeAndDynRTCheck()
    {
        if (initialResTaken)
        {
            bool screenResChangedLastFrame = false;
            if (Screen.width != prevScreenW || Screen.height != prevScreenH)
            {
                screenResChangedLastFrame = true;

                Debug.Log("SCREEN RESOLUTION CHANGE DETECTED, from:" + prevScreenW + "x" + prevScreenH + " TO " + Screen.width + "x" + Screen.height);
            }
            //also regen when desired

            if (regenDrtcConverttorsFlag)
            {
                // Cleared at once so one request triggers one rebuild.
                regenDrtcConverttorsFlag = false;
                Debug.Log("regenConverttorsFlag was set to true!");
                screenResChangedLastFrame = true;
            }

            if (screenResChangedLastFrame)
            {
                List<DirectRenderCameraToRenderTexConvertor> berts = FindUtilities.FindComponentsOfType<DirectRenderCameraToRenderTexConvertor>(-1);
                foreach (DirectRenderCameraToRenderTexConvertor bert in berts)
                {
                    // Destroy takes effect at the end of the frame, so the cached LastCamConvert
                    // reads as null only from the next frame, when the main camera gets a new
                    // convertor.
                    Object.Destroy(bert);
                }
            }
        }
        //then store, and dont touch the flag so it changes will activate next frame
        prevScreenW = Screen.width;
        prevScreenH = Screen.height;

        initialResTaken = true;
    }

    static bool initialResTaken = false;
    static int prevScreenH = 0;
    static int prevScreenW = 0;

    /// <summary>
    /// Public so a caller can force the convertor rebuild on the next check, as if the resolution
    /// had changed.
    /// </summary>
    public static bool regenDrtcConverttorsFlag = false;//manually triggering regenDrtcConverttors
}
