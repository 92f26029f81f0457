using UnityEngine;

/// <summary>
/// The shop.
/// </summary>
public class MenuShop : MenuState {

	// Sets the colour a tab button shows when not pressed.
	public void ChangeBaseColor(UISprite sprite, Color color) {
		sprite.color = color;
		if(color == Color.white) {
			Debug.Log("Shop tab lit: " + sprite.name);
		}
	}
}
