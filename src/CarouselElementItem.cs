using UnityEngine;

/// <summary>
/// The "back" element of a carousel: the item's price at its level (or its level when bought up) and
/// a lock on a dragon or level not yet owned.
/// </summary>
public class CarouselElementItem : CarouselElement {

	public UILabel price;
	public GameObject locked;

	public override void FillItem() {
		if(item.HasTags("hardCash")) {
			price.text = "+" + item.values[0];
		}
		else if(item.cost != null && item.level < item.levelMax) {
			price.text = item.cost[0].values[item.level].ToString();
		}
		else {
			price.text = item.level + "/" + item.levelMax;
		}
		locked.SetActive((item.HasTags("dragon") || item.HasTags("level")) && !item.HasTags("preowned") && item.level <= 0);
	}
}
