/// <summary>
/// The shop carousel's "back" element: while it is the centred one, its item is the shop's selected item.
/// </summary>
public class CarouselElementShop : CarouselElementItem {

	public override void IndexSelected() {
		base.IndexSelected();
		Menu.instace.OnShopItemSelected(item);
	}
}
