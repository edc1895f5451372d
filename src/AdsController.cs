/*
 * Plays ads for a scene through AdNetwork: two methods show interstitials under the tags "loading"
 * and "success", and SHOW_REWARDED plays a rewarded video whose outcome VideoFinished writes into
 * the static videoResult.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {

	public static AdsController _ads;
	// "Shown", "Skipped" or "VideoFailed": how the last rewarded video ended
	public static string videoResult;

	void Awake () {
		// A later instance's Awake overwrites _ads, so it points at the last instance to wake.
		_ads = this;
	}

	public void SHOW_LOADING_2_AD () {
		AdNetwork.ShowInterstitial ("loading");
	}

	public void SHOW_ON_SUCCESS () {
		AdNetwork.ShowInterstitial ("success");
	}

	public void SHOW_REWARDED () {
		AdNetwork.ShowRewardedVideo (VideoFinished);
	}

	void VideoFinished (AdNetwork.Result result) {
		if (result == AdNetwork.Result.Finished) {
			videoResult = "Shown";
		} else if (result == AdNetwork.Result.Skipped) {
			videoResult = "Skipped";
		} else {
			videoResult = "VideoFailed";
		}
	}
}
