/*
 * While this component is enabled, the scene's reflection and ambient intensities are zeroed;
 * OnEnable saves both values and OnDisable restores them.
 */
using UnityEngine;
using TalvaTix;

public class ToggleEnvReflIntenstityOnEnable : MonoBehaviour {
	/// <summary>
	/// Public, so the saved value shows in the Inspector; it is overwritten on each enable.
	/// </summary>
	public float origIntensity;
	private float origAmbientIntensity;
	void OnEnable () {
		Debug.Log("ToggleEnvReflIntenstityOnEnable: toggled on, set relf intensity to zero");
		origIntensity = RenderSettings.reflectionIntensity; 
		RenderSettings.reflectionIntensity = 0;
		origAmbientIntensity = RenderSettings.ambientIntensity;
		RenderSettings.ambientIntensity = 0;
	}
	void OnDisable () {
		Debug.Log("ToggleEnvReflIntenstityOnEnable: toggled off, set relf intensity to original:" + origIntensity);
		RenderSettings.ambientIntensity = origAmbientIntensity;
		RenderSettings.reflectionIntensity = origIntensity; 
	}
}
