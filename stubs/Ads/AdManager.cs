// Stand-in for the ad network plug-in (not the real one): there is no ad network here, so each
// call is a line in the player log.
using UnityEngine;

public static class AdManager {
	public static void resetInterstitialTime() {
		Debug.Log("Ads: interstitial time reset");
	}

	public static void showInterstitial() {
		Debug.Log("Ads: interstitial shown");
	}
}
