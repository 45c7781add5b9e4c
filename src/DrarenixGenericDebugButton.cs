/*
 * Debug menu buttons. Each instance is given one DrarenixGenericDebugFunctionality value in
 * thisFunc, and OnPress carries out that one action. Most actions flip a static flag that other
 * code reads, covering outline, optimizer, touch-handling and animation options. Others spawn
 * helpers such as the FPS meter or the dialog debugger, or scale the screen resolution relative to
 * the first size this class observed. A slider can also call SlidedSlider to set the
 * render-texture scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using TalvaTix.Mobile;

public enum DrarenixGenericDebugFunctionality
{
    ToggleAutoGraphicsDelta,
    OutLineSeparateToGOs,
    OutlineDoWithMeshGeneration,
    AddFpsMeter,
    ToggleAllowTogglAnimModeAndThirdPerson,
    KillOutlines,
    TryForceBatchOutlines,
    SetResLow,
    SetResMed,
    SetResOrig,
    DebugPlayADialog,
    ToggleOldNewTouchHandling,
    Toggle3dRendScaling,
    OutLineDebugPerf,
    OutLineTryUseBaked,
    EnableLVLCheckGO,
    EnableLeaderBoardDebug
}

public class DrarenixGenericDebugButton : MonoBehaviour {

    public DrarenixGenericDebugFunctionality thisFunc;

    /// <summary>
    /// -1 marks a value that has not been captured yet. GetOrigResolutionWidth fills both fields on
    /// first use, and because they are static they then stay fixed for the rest of the session.
    /// </summary>
    static float origResWidth = -1;
    static float origAspect = -1;

    public Text optionalResultText;

    public static bool allowTogglAnimModeAndThirdPerson = false;
    public static bool tryForceBatchOutlines = false;
    public static bool killOutlines = false;
	public static bool debugOutlinePerf = false;
	public static bool outlineTryUseBaked = true;

    public GameObject lvlCheckGO;

    public void OnPress ()
	{
		// Each case is a separate if rather than else-if. Because thisFunc holds a single value,
		// only one branch runs per press.
		if (thisFunc == DrarenixGenericDebugFunctionality.ToggleAutoGraphicsDelta)
			DrarenixRuntimeOptimizer.autoRun = !DrarenixRuntimeOptimizer.autoRun; 

		if (thisFunc == DrarenixGenericDebugFunctionality.OutLineSeparateToGOs)
			QuickOutline.doSeparateOutlinesToCopyGameObjects = !QuickOutline.doSeparateOutlinesToCopyGameObjects;
		
		if (thisFunc == DrarenixGenericDebugFunctionality.OutlineDoWithMeshGeneration)
			QuickOutline.replaceWithMeshGeneration = !QuickOutline.replaceWithMeshGeneration;

		if (thisFunc == DrarenixGenericDebugFunctionality.AddFpsMeter)
			MakeFpsMeter ();

		if (thisFunc == DrarenixGenericDebugFunctionality.ToggleAllowTogglAnimModeAndThirdPerson)
			allowTogglAnimModeAndThirdPerson = !allowTogglAnimModeAndThirdPerson;

		if (thisFunc == DrarenixGenericDebugFunctionality.KillOutlines)
			killOutlines = !killOutlines;

		if (thisFunc == DrarenixGenericDebugFunctionality.TryForceBatchOutlines)
		{
			// Cached outline materials are cleared before the flag flips, so materials built under
			// the previous setting are not reused.
			QuickOutline.ClearCachedMaterials ();
			tryForceBatchOutlines = !tryForceBatchOutlines;
		}

		if (thisFunc == DrarenixGenericDebugFunctionality.SetResLow)
			TrySetRelativeRes (0.33f);

		if (thisFunc == DrarenixGenericDebugFunctionality.SetResMed)
			TrySetRelativeRes (0.5f);

		if (thisFunc == DrarenixGenericDebugFunctionality.SetResOrig)
			TrySetRelativeRes (1f);

		if (thisFunc == DrarenixGenericDebugFunctionality.DebugPlayADialog)
		{
			// Loads the DrarenixDebugPlayADialog prefab from a Resources folder. Each press adds
			// another instance.
			Instantiate (Resources.Load<DrarenixDebugPlayADialog> ("DrarenixDebugPlayADialog"));
		}

		if (thisFunc == DrarenixGenericDebugFunctionality.ToggleOldNewTouchHandling)
		{
			MapViewControlState.useNewPanPinch = !MapViewControlState.useNewPanPinch;
		}

		if (thisFunc == DrarenixGenericDebugFunctionality.Toggle3dRendScaling)
		{
			DrarenixRuntimeOptimizer.doConvertDirectRenderCamsToUseRenderTex = !DrarenixRuntimeOptimizer.doConvertDirectRenderCamsToUseRenderTex;
		}

		if (thisFunc == DrarenixGenericDebugFunctionality.OutLineDebugPerf)
			debugOutlinePerf = !debugOutlinePerf;

		if (thisFunc == DrarenixGenericDebugFunctionality.OutLineTryUseBaked)
			outlineTryUseBaked = !outlineTryUseBaked;
		
		if (thisFunc == DrarenixGenericDebugFunctionality.EnableLVLCheckGO)
		{
			StartCoroutine (EnableLVLGOSoon ());
		}

		if (thisFunc == DrarenixGenericDebugFunctionality.EnableLeaderBoardDebug)
		{
			// This option only shows a five-second on-screen notice and changes nothing else.
			DrarenixImportantLog.Log ("DISABLED!", 5f);
		}
	}

    IEnumerator EnableLVLGOSoon()
    {
        // The toggle happens one second after the press and runs as a coroutine on this button.
        yield return new WaitForSeconds(1f);
        lvlCheckGO.SetActive (!lvlCheckGO.activeSelf);
    }
    
    public static void MakeFpsMeter ()
    {
		// Only one FPS meter is kept: if any StableFPSCounter already exists in the loaded scenes,
		// nothing is spawned.
		if (FindObjectOfType<StableFPSCounter> ()) {
			return;
		}
        GameObject notableFpsShower = GameObject.Instantiate (Resources.Load<GameObject> ("fpsGraphCanvas"));
        // The meter is moved into the scene named PERSISTENT_SCENE. It then belongs to that scene
        // rather than to the scene holding this button.
        UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene (notableFpsShower, SceneManager.GetSceneByName("PERSISTENT_SCENE"));
    }

    public void SlidedSlider (float inval)
    {
        DirectRenderCameraToRenderTexConvertor.resolutionScaleTouse = inval;
        // Shows the value rounded to two decimals; for example, 0.4567 becomes "0.46".
        optionalResultText.text = "" + System.Math.Round(inval, 2);
    }
    
    static void TrySetRelativeRes (float inNormVal)
    {
        // The first GetOrigResolutionWidth call also sets origAspect, which the next line divides
        // by, so these two lines must stay in this order. Example: if the first screen seen was
        // 1280x1024 and the factor is 0.5, resX is 640 and resY is 640 / 1.25 = 512.
        int resX = (int)(GetOrigResolutionWidth () * inNormVal);
        int resY = (int)(GetOrigResolutionWidth () * inNormVal / origAspect);
        DrarenixImportantLog.Log ("trying to set resolution to "+ resX + "x" + resY);
        Screen.SetResolution(resX,resY, FullScreenMode.ExclusiveFullScreen);
    }
    static float GetOrigResolutionWidth ()
    {
        if (origResWidth < 0)
        {      
            origResWidth = Screen.width;
            origAspect = ((float)Screen.width) / (float)Screen.height;
        }
        return origResWidth;
    }
}
