/// <summary>
/// Holds the game's purchase controller for the store.
/// </summary>
public static class Purchase {
	public static IPurchaseController controller;

	public static void Init() {
		controller = new StorePurchaseController();
		controller.Init();
	}
}
