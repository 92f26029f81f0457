/// <summary>
/// Tells the day (1 to 4) of the daily bonus.
/// </summary>
public class PopupDailyBonus : Popup {

	public UILabel dayLabel;

	public void SetDay(int day) {
		dayLabel.text = day.ToString();
	}
}
