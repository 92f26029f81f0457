// Stand-in for the Flurry analytics Android plug-in: logs each call with Debug.Log and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid {
	public static void onStartSession(string apiKey) { Debug.Log("Flurry: start session"); }
	public static void onEndSession() { Debug.Log("Flurry: end session"); }
	public static void logEvent(string eventName) { Debug.Log("Flurry: " + eventName); }
	/// <summary>
	/// isTimed is ignored in this stub; the real plug-in starts a timed event that endTimedEvent
	/// closes.
	/// </summary>
	public static void logEvent(string eventName, bool isTimed) { Debug.Log("Flurry: " + eventName); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters) { logEvent(eventName, parameters, false); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) {
		List<string> list = new List<string>();
		foreach(KeyValuePair<string, string> kv in parameters) {
			list.Add(kv.Key + "=" + kv.Value);
		}
		Debug.Log("Flurry: " + eventName + " " + string.Join(" ", list));
	}

	public static void endTimedEvent(string eventName) { Debug.Log("Flurry: end " + eventName); }
}
