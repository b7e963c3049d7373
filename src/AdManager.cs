/*
 * Initializes Unity Ads in Awake with the serialized game ID and test mode on, then ShowAd plays
 * an ad once it is ready and pauses game time until the ad ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;

public class AdManager : MonoBehaviour {

	[SerializeField] string gameID = "YOUR_GAME_ID";

	void Awake() {
		Advertisement.Initialize(gameID, true);
	}

	public void ShowAd (string zone="") {

		if(string.Equals(zone, string.Empty))
			zone = null;
		if(Advertisement.IsReady(zone)) {
			Advertisement.Show (zone, new ShowOptions ());
			StartCoroutine (waitforAd ());
		}
	}

	IEnumerator waitforAd() {
		// The scale saved here is restored after the ad, not reset to 1.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}
		
}
