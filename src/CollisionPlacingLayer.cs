using UnityEngine;

/// <summary>
/// Determina en que chainLayer debe colocarse SpriteEntity para que no se crucen
/// </summary>
public enum CollisionPlacingLayer {
	/// <summary>
	/// NONE is zero, so unset fields impose no layer restriction.
	/// </summary>
	NONE, 	/// Sin restriccion
	COINS,	/// Capa de monedas
	ITEMS,	/// Capa de Items
	ENEMIES,	/// Capa de enemigos
}
