using UnityEngine;

/// <summary>
/// Tipo de movimiento horizontal de un enemigo
/// </summary>
public enum EnemyHorMoveType {
	/// <summary>
	/// NORMAL is zero, so it is the default for unset fields.
	/// </summary>
	NORMAL,
	FAST
}
