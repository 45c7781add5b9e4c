/*
 * At start, passes a key and app ID to AppsFlyer, then initializes it.
 */
using UnityEngine;

public class AppsflyerIntegration : MonoBehaviour {
	// Use this for initialization
	void Start () {
		AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID("YOUR_APP_ID");
		AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
	}
}
