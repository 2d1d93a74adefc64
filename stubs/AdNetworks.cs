// Stand-in for AdNetworks, an ad service: no ad is shown, the call is only logged.
using UnityEngine;

public class AdNetworks {
	public static AdNetworks Instance = new AdNetworks ();

	public void ShowInterstitial () {
		Debug.Log ("AdNetworks: interstitial");
	}
}
