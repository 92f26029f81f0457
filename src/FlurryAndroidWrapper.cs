/*
 * Implements IFlurry by forwarding each call unchanged to the FlurryAndroid plugin: starting and
 * ending a session, logging events with or without parameters and timing, and ending timed events.
 */
using System.Collections.Generic;


public class FlurryAndroidWrapper : IFlurry {
	
	public FlurryAndroidWrapper () {
	}
	
	public void StartSession(string appId) {
		FlurryAndroid.onStartSession (appId);		
	}
	
	public void EndSession() {
		FlurryAndroid.onEndSession ();
	}
	
	public void LogEvent(string eventName) {
		FlurryAndroid.logEvent (eventName);
	}
	
	/// <summary>
	/// With isTimed true the event stays open until EndTimedEvent is called with the same name.
	/// </summary>
	public void LogEvent(string eventName, bool isTimed) {
		FlurryAndroid.logEvent (eventName, isTimed);
	}
	
	public void LogEvent(string eventName, Dictionary<string, string> parameters) {
		FlurryAndroid.logEvent (eventName, parameters);
	}
	
	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) {
		FlurryAndroid.logEvent (eventName, parameters, isTimed);
	}
	
	public void EndTimedEvent(string eventName) {
		FlurryAndroid.endTimedEvent (eventName);
	}
}
