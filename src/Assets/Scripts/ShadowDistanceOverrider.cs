/*
 * Overrides the global QualitySettings shadow distance while enabled, saving the old value on
 * enable and writing it back on disable.
 */
using UnityEngine;

// https://forum.unity.com/threads/change-shadow-distance-for-camera.1005227/#post-6524740
public class ShadowDistanceOverrider : MonoBehaviour {
	public float setShadowDistTo = 100f;
	[Header("READONLY, DEBUG")]
	public float shadowDistWasBefore = -1f;
    
	private void OnEnable() {
		shadowDistWasBefore = QualitySettings.shadowDistance;
		QualitySettings.shadowDistance = setShadowDistTo;
	}
	private void OnDisable() {
		QualitySettings.shadowDistance = shadowDistWasBefore;
	}
}
