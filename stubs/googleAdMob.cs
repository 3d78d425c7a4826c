// Stand-in for the ad network's glue: a request is counted and printed, no ad is shown.
using UnityEngine;

public class googleAdMob {

	public static googleAdMob instance = new googleAdMob ();
	public int requests;

	public void RequestInterstitial () {
		requests++;
		MonoBehaviour.print ("AdMob: interstitial ad requested (" + requests + ")");
	}
}
