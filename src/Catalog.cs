using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every shop item, in file order.
/// </summary>
public class Catalog {
	public static Catalog instance;

	List<Item> items = new List<Item>();

	public static Catalog GetInstance() {
		if(instance == null) {
			instance = new Catalog();
		}
		return instance;
	}

	public void Add(Item item) {
		items.Add(item);
	}

	public List<Item> GetItemsByTag(string tag) {
		return items.FindAll(item => item.HasTags(tag));
	}

	/// <summary>
	/// Null when no item has that id.
	/// </summary>
	public Item Search(string id) {
		return items.Find(item => item.id == id);
	}

	/// <summary>
	/// Each item's level is its Progress count (0 if absent; a preowned item counts one more),
	/// clamped to levelMax.
	/// </summary>
	public void FillAcordingToProgress() {
		Progress.GetInstance();
		foreach(Item item in items) {
			int amount = Progress.instance.entries.FindAll(e => e.id == item.id).Count + (item.HasTags("preowned") ? 1 : 0);
			item.level = Mathf.Clamp(amount, 0, item.levelMax);
		}
	}
}
