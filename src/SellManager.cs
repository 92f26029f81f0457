using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop's badges: on a tab when one of its items can be bought with stars now, and on those
/// items in the shop carousel.
/// </summary>
public class SellManager : MonoBehaviour {

	public static SellManager instance;

	public GameObject[] tabIcons;	// dragons, levels, consumables, upgrades, stars: the shop's tab order
	public Carousel carousel;
	public GameObject badgeOriginal;

	private List<GameObject> badges = new List<GameObject>();

	void Awake() {
		instance = this;
	}

	public void UpdateTabIcons() {
		Menu m = Menu.instace;
		List<Item>[] tabs = new List<Item>[] { m.dragonItems, m.levelItems, m.consumableItems, m.upgradeItems, m.starsItems };
		for(int i = 0; i < tabIcons.Length; i++) {
			tabIcons[i].SetActive(tabs[i].Exists(item => item.CanBuy() == Item.BuyError.Ok));
		}
	}

	public void DeleteTabIcons() {
		foreach(GameObject icon in tabIcons) {
			icon.SetActive(false);
		}
	}

	public void UpdateCarouselIcons(List<Item> items) {
		UpdateTabIcons();
		DeleteCarouselIcons();
		foreach(CarouselElement e in carousel.GetContainerById("icon").elements) {
			if(e.Item != null && items.Contains(e.Item) && e.Item.CanBuy() == Item.BuyError.Ok) {
				GameObject badge = NGUITools.AddChild(e.gameObject, badgeOriginal);
				badge.SetActive(true);
				badges.Add(badge);
			}
		}
	}

	public void DeleteCarouselIcons() {
		foreach(GameObject badge in badges) {
			NGUITools.Destroy(badge);
		}
		badges.Clear();
	}
}
