/*
 * Captures the screen after switching a set of scene objects into a screenshot-only state, builds
 * a brag message from the last level's completion time, and opens the native share view with text,
 * an image, or both. A button calls PressedTakeScreenAndShare, which runs the
 * TakingScreenAndSharing coroutine. ToggleScreenShotOnlyObjectStatesTo swaps the two object lists
 * around the capture, and Start puts them in the normal state. Static flags, shared by all
 * instances, choose the capture method, what gets attached and how the image is encoded, while an
 * optional test renderer displays the captured texture.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Internal;

using System.Collections.Generic;
using System.IO;


using LannovanRandomUtils;

public class LevelCompleteSocialStuffHandler : MonoBehaviour {

	
	/// <summary>
	/// Objects hidden during capture and shown otherwise; the next list always gets the opposite
	/// state.
	/// </summary>
	public List<GameObject> stuffTOToggleOffForScreenShot;
	public List<GameObject> stuffTOToggleOnOnlyForScreenShot;
	public Renderer testRendCube;
	
	public static bool doAttachImage = true;
	public static bool doAttachText = false;

	public enum ForSharingImageAttachMode {
		AsTexture, 
		AsPNGBytes, 
		AsJPGBytes
	}

	/// <summary>
	/// AsTexture hands the Texture2D itself to the share sheet; the byte modes encode it and set
	/// ImageData instead.
	/// </summary>
	public static ForSharingImageAttachMode imgAttachMode = ForSharingImageAttachMode.AsTexture;

	public static bool doFakeScreenshotImage = false;

	public static bool doUseAlternateCaptureMethod = false;

	public void PressedTakeScreenAndShare() 
	{
		Debug.Log("LevelCompleteSocialStuffHandler PressedTakeScreenAndShare");				
		StartCoroutine( TakingScreenAndSharing() );		
	}

	[InspectorButton]
	public void DebugToggleScreenShotObjsTrue()	{
		ToggleScreenShotOnlyObjectStatesTo(true);
	}
	[InspectorButton]
	public void DebugToggleScreenShotObjsFalse()	{
		ToggleScreenShotOnlyObjectStatesTo(false);	
	}

	void Start() 
	{
		ToggleScreenShotOnlyObjectStatesTo(false);
		
	}

	private IEnumerator TakingScreenAndSharing() 
	{
	

		Texture2D screenShot = null;
		// Done before the end-of-frame wait so the toggled objects are already in the frame that
		// gets captured.
		ToggleScreenShotOnlyObjectStatesTo(true);

		if (doUseAlternateCaptureMethod ) {
			
			screenShot = new Texture2D(Screen.width, Screen.height);
			
			// ReadPixels has to run after the frame has finished rendering, otherwise it reads an
			// incomplete frame.
			yield return new WaitForEndOfFrame();
			
			screenShot.ReadPixels( new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);			
		} else {
			
			yield return new WaitForEndOfFrame();
			// A super-size factor of 1 gives a texture at the current screen resolution.
			screenShot = ScreenCapture.CaptureScreenshotAsTexture (1);
			// Waits one more frame before the objects are switched back.
			yield return null;
		}

		// Frees the texture five seconds from now; the rest of this coroutine has no further
		// yields, so it still uses a live texture.
		Destroy(screenShot, 5f);
		
		ToggleScreenShotOnlyObjectStatesTo(false);
	
		if (testRendCube != null) {
			
			// When faking, the cube's existing texture replaces the capture for sharing, though
			// the capture is still scheduled for destruction.
			if (doFakeScreenshotImage) {
				screenShot = (testRendCube.material.mainTexture as Texture2D);
			}
			
			testRendCube.material.mainTexture = screenShot;
		}
		
		LevelInfo completedLevelInfo = TalvaTix.GameInstance.Current.CurrentLevel;

		// The completion time is truncated to whole seconds here.
		System.TimeSpan timepsan = new System.TimeSpan(0, 0, 0, (int)MendelPlayThroughTracker.instance.GetLastLevelCompletionTime());
		
		
		
		// Traced examples: 125 s gives "2 minutes and 5 seconds", 60 s gives "1 minute", 45 s
		// gives " 45 seconds" with a leading space, and 0 s leaves the string empty.
		string timePsanToSTR = string.Empty;
		if (timepsan.Minutes == 1) {
			timePsanToSTR = "1 minute";
		} else if (timepsan.Minutes > 1) {
			timePsanToSTR = timepsan.Minutes + " minutes";
		}
		if (timepsan.Seconds != 0 && timepsan.Minutes != 0) {
			timePsanToSTR += " and";
		}

		if (timepsan.Seconds == 1) {
			timePsanToSTR += " 1 second";
		} else if (timepsan.Seconds > 1  ) {
			timePsanToSTR += " " + timepsan.Seconds + " seconds";			
		}
		
		
		ShareSheet shareSheet = new ShareSheet ();
		string tekkst = "I completed level " + completedLevelInfo.name +" with " + timePsanToSTR + " left! Can you manage the same?"; 
		Debug.Log("LevelCompleteSocialStuffHandler " + tekkst);				
		
		if (doAttachText) {
			shareSheet.Text = tekkst;
		}
		
		if (doAttachImage) {
			
			
			if (imgAttachMode == ForSharingImageAttachMode.AsTexture) {

				shareSheet.AttachImage(screenShot);
				
			} else {
				
				byte[] imgBytes = null;
				

				if (imgAttachMode == ForSharingImageAttachMode.AsPNGBytes) {
					imgBytes = screenShot.EncodeToPNG();
				} 

				if (imgAttachMode == ForSharingImageAttachMode.AsJPGBytes) {
					// JPEG quality 80 on a 1 to 100 scale.
					imgBytes = screenShot.EncodeToJPG(80);
				}
				
				
				Debug.Log("imgBytes: " + DrarenixMendelUtils.ByteLenghtToHumanReadable(imgBytes.Length));
		
				
				shareSheet.ImageData = imgBytes;
				// In the editor the encoded bytes are also written to the temporary cache so they
				// can be inspected.
				if (Application.isEditor ) {
					System.IO.File.WriteAllBytes( Application.temporaryCachePath+"/sharedebugimg.jpg", imgBytes ); 
				}
			}
			
			if (Application.isEditor ) {
				
				System.IO.File.WriteAllBytes( Application.persistentDataPath + "/sharedebugFinalOutPut" + System.DateTime.Now.ToFileTime() + ".png", screenShot.EncodeToPNG()); 
			}
			

		}

		

		// Points the share view's popover at the last touch position before the view opens.
		NPBinding.UI.SetPopoverPointAtLastTouchPosition();
		

		Debug.Log("BeforePost");
		NPBinding.Sharing.ShowView(shareSheet, OnSharingDone);
	}
	

	void ToggleScreenShotOnlyObjectStatesTo(bool takingScreen)
	{
		foreach (var stuff in stuffTOToggleOffForScreenShot) {
			stuff.SetActive(!takingScreen);
		}
		
		foreach (var stuff in stuffTOToggleOnOnlyForScreenShot) {
			stuff.SetActive(takingScreen);
		}		
	}
	
	
	/// <summary>
	/// Spins the test cube with unscaled time, so it keeps turning when timeScale is zero, and
	/// shows it only while more than two fingers touch the screen.
	/// </summary>
	void Update() 
	{
		if (testRendCube != null) {			
			testRendCube.transform.Rotate(Time.unscaledDeltaTime*60f, Mathf.PerlinNoise(0f, Time.unscaledDeltaTime)*Time.unscaledDeltaTime*60f, Time.unscaledDeltaTime*10f);

			testRendCube.enabled = Input.touchCount > 2;
		}
	}
	
	/// <summary>
	/// Only logs the share result.
	/// </summary>
	void OnSharingDone (eShareResult _result) {

		Debug.Log("OnSharingDone " + _result);

	}
}
