/// <summary>
/// Identificadores de los bonus disponibles en nuestro juego
/// </summary>
public enum BonusId{
	/// <summary>
	/// Values stored as integers follow this order; append new bonuses at the end.
	/// </summary>
	COINS_BAG,
	MULTIPLIER,
	COINFEST,
	DOUBLE_SOUL,
	LIFE,
	HARD_COIN
}
