/// <summary>
/// What the next run starts with: the consumables owned (from the catalog) and the daily bonus.
/// </summary>
public class GameUserSettings {
	static GameUserSettings instance;

	public int dailyBonusCount;
	public int warpAmount;
	public int smartBombAmount;
	public int bullRushAmount;
	public int reviveAmount;

	public static GameUserSettings Instance {
		get {
			if(instance == null) {
				instance = new GameUserSettings();
			}
			return instance;
		}
	}

	public void SetUserSettings() {
		Catalog catalog = Catalog.GetInstance();
		warpAmount = catalog.Search("consumableWarp").level;
		smartBombAmount = catalog.Search("consumableSmartBomb").level;
		bullRushAmount = catalog.Search("consumableBullRush").level;
		reviveAmount = catalog.Search("consumableRevive").level;
	}
}
