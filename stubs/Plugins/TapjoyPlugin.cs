// Stand-in for the Tapjoy ad and offer-wall plug-in: ShowOffers logs and shows nothing.
using UnityEngine;

public static class TapjoyPlugin {
	public static void ShowOffers() {
		Debug.Log("Tapjoy: offer wall (stand-in, shows nothing)");
	}
}
