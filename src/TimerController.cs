/*
 * StartTimer hands out the first inactive timer from a pool filled at construction, reset to zero.
 * Update, called once per frame, advances the active ones; when one reaches its duration it is
 * deactivated before its OnEndDelegate runs. The callback can therefore start a timer again,
 * possibly in the same slot.
 */
using UnityEngine;

/// <summary>
/// A fixed set of timers ticking on Time.deltaTime (they run while TimeScale.scale is 0).
/// </summary>
public class TimerController<T> where T : TimerSimple, new()
{
	T[] timers;

	public TimerController(int capacity)
	{
		timers = new T[capacity];
		for (int i = 0; i < capacity; i++) {
			timers[i] = new T();
		}
	}

	public T StartTimer(float seconds)
	{
		for (int i = 0; i < timers.Length; i++) {
			if (!timers[i].active) {
				timers[i].active = true;
				timers[i].time = 0;
				timers[i].duration = seconds;
				timers[i].OnEndDelegate = null;
				return timers[i];
			}
		}
		Debug.LogError("no free timer");
		return null;
	}

	public void Update()
	{
		for (int i = 0; i < timers.Length; i++) {
			T timer = timers[i];
			if (timer.active) {
				timer.time += Time.deltaTime;
				if (timer.time >= timer.duration) {
					timer.active = false;
					if (timer.OnEndDelegate != null) {
						timer.OnEndDelegate(timer);
					}
				}
			}
		}
	}
}
