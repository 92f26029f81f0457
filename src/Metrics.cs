/*
 * Turns each game event into a call on FlurryGameManager.flurry, so every method except Start
 * throws if flurry is null. Start calls FlurryGameManager.StartFlurry and End closes the session.
 * Most events carry one key and value built by Log. PlaySessionStart logs PlaySession with true as
 * its third argument, and PlaySessionEnd closes it with EndTimedEvent before logging the run's
 * totals.
 */
using System.Collections.Generic;

/// <summary>
/// The game's analytics events, sent through FlurryGameManager's IFlurry.
/// </summary>
public static class Metrics {
	static void Log(string eventName, string key, string value) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// A new dictionary is built for each call and holds a single pair, so Add never meets a
		// duplicate key.
		parameters.Add(key, value);
		FlurryGameManager.flurry.LogEvent(eventName, parameters);
	}

	public static void Start() {
		FlurryGameManager.StartFlurry();
	}

	public static void End() {
		FlurryGameManager.flurry.EndSession();
	}

	public static void GoalCompleted(string id) { Log("GoalCompleted", "goal", id); }
	public static void GoalSkipped(string id) { Log("GoalSkipped", "goal", id); }
	public static void ConsumableSpent(string id) { Log("ConsumableSpent", "consumable", id); }
	public static void ItemBuy(string id) { Log("ItemBuy", "item", id); }
	public static void HardCashItemBuy(string id) { Log("HardCashItemBuy", "item", id); }
	/// <summary>
	/// The day is sent as its decimal text, so 3 becomes "3".
	/// </summary>
	public static void DailyBonus(int day) { Log("DailyBonus", "day", day.ToString()); }
	public static void Chain(string result) { Log("Chain", "result", result); }
	public static void FBPressed() { FlurryGameManager.flurry.LogEvent("FBPressed"); }
	public static void OfferWallPressed() { FlurryGameManager.flurry.LogEvent("OfferWallPressed"); }

	public static void PlaySessionStart(string dragonId, string levelId) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("dragon", dragonId);
		parameters.Add("level", levelId);
		FlurryGameManager.flurry.LogEvent("PlaySession", parameters, true);
	}

	public static void PlaySessionEnd(int total, int distance, int totalStars, float time) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("total", total.ToString());
		parameters.Add("distance", distance.ToString());
		parameters.Add("stars", totalStars.ToString());
		// The time is truncated toward zero, so 93.8 s is sent as "93".
		parameters.Add("time", ((int)time).ToString());
		// PlaySession is ended before PlaySessionEnd is logged.
		FlurryGameManager.flurry.EndTimedEvent("PlaySession");
		FlurryGameManager.flurry.LogEvent("PlaySessionEnd", parameters);
	}
}
