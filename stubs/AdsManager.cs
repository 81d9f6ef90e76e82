// Stand-in for the ad service: it shows no ad, and writes one line for each call.
using UnityEngine;

public class AdsManager {

	public static AdsManager Instance = new AdsManager ();

	public void ShowHeyzapInterstitial () {
		Debug.Log ("ads: interstitial asked for");
	}

	public void ShowBanner () {
		Debug.Log ("ads: banner asked for");
	}

	public void HideBanner () {
		Debug.Log ("ads: banner hidden");
	}
}
