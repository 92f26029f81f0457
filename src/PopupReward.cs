/// <summary>
/// Tells how many stars the player got.
/// </summary>
public class PopupReward : Popup {

	public UILabel amountLabel;

	public void Fill(int amount) {
		amountLabel.text = "+" + amount;
	}
}
