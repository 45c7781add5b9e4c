/*
 * Debug bars: each frame instantMeter's x scale shows the actor's wantedAngularSpeed and
 * currMeter's shows the Animator's "AngularSpeed" float, both multiplied by meterMod (90 × 0.01 =
 * 0.9).
 */
using UnityEngine;

public class ActorDirectionDebug : MonoBehaviour {
	public TalvaTix.ActorAnimation_root animroot;
	public Transform instantMeter;
	public Transform currMeter;
	public float meterMod = 0.01f;
	void Update () {
		float curr = animroot.wantedAngularSpeed;
		float localized = animroot.GetComponent<Animator>().GetFloat("AngularSpeed");
		instantMeter.localScale = new Vector3(curr * meterMod, 1, 1);
		currMeter.localScale = new Vector3(localized * meterMod, 1, 1);
	}
}
