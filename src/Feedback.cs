using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out feed instances, one pool per FeedIndexer index, cloned from the prefabs in feeds as needed.
/// </summary>
public class Feedback : MonoBehaviour
{
	/// <summary>
	/// Where a feed shows: its world position and, if set, the transform it hangs under.
	/// </summary>
	public class Frame
	{
		public Vector3 position;
		public Transform parent;
	}

	public static Feedback instance;
	public Feed[] feeds;

	List<Feed>[] pools;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// A free instance of feeds[index] placed at f.position, activated and begun.
	/// </summary>
	public Feed Get(int index, Frame f) {
		if(pools == null) {
			pools = new List<Feed>[feeds.Length];
		}
		if(pools[index] == null) {
			pools[index] = new List<Feed>();
		}
		Feed feed = null;
		foreach(Feed item in pools[index]) {
			if(!item.gameObject.activeSelf) {
				feed = item;
				break;
			}
		}
		if(feed == null) {
			feed = Instantiate(feeds[index]) as Feed;
			pools[index].Add(feed);
		}
		feed.frame.parent = f.parent;
		feed.frame.position = f.position;
		feed.gameObject.SetActive(true);
		feed.reset();
		feed.begin();
		return feed;
	}

	public void Release(Feed feed) {
		feed.end();
		feed.gameObject.SetActive(false);
	}

	void OnDestroy() {
		if(pools == null) {
			return;
		}
		foreach(List<Feed> pool in pools) {
			if(pool != null) {
				foreach(Feed feed in pool) {
					feed.Destroy();
				}
			}
		}
	}
}
