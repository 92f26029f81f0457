using UnityEngine;

/// <summary>
/// Enumerado que identifica el tipo de bloqueo producido por un evento blocking
/// </summary>
public enum BlockingType { 
	/// <summary>
	/// Tipo de bloqueo que bloquea todo el juego
	/// </summary>
	NORMAL,
	/// <summary>
	/// Tipo de bloqueo que bloquea a todo el juego dejando solo la parte del personaje del protagonista
	/// </summary>
	TUTORIAL
}
