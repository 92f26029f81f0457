/// <summary>
/// The "icon" element of a carousel: the item's sprite, named after its id.
/// </summary>
public class CarouselElementIcon : CarouselElement {

	public UISprite icon;

	public override void FillItem() {
		icon.spriteName = item.id;
	}
}
