using UnityEngine;

/// <summary>
/// Enumerado que identifica la orientación de los sprites en pantalla
/// </summary>
public enum FeedSpriteScreenDock{
	/// <summary>
	/// TOP is zero and the default; other docks must be set explicitly.
	/// </summary>
	TOP,
	BOTTOM,
	LEFT,
	RIGHT,
	CENTER
}
