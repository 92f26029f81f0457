/// <summary>
/// Holds the analytics interface, creating the Android wrapper on first use, and starts a session
/// on every StartFlurry call.
/// </summary>
public static class FlurryGameManager {

	public static IFlurry flurry = null;
	
	public static void StartFlurry() {
		// initialize flurry
		if(flurry==null) {
			flurry = new FlurryAndroidWrapper();			
		}
		flurry.StartSession ("YOUR_FLURRY_API_KEY");
	}
	
}
