using UnityEngine;
/// <summary>
/// Interfaz de un comportamiento para calcular las colisiones entre vehículos que colisionen y colisionables
/// </summary>
public interface ICollisionChecker  {
	/// <summary>
	/// Calcula todo lo necesario previo antes de comprobar las colisiones de los vehículos colisionable
	/// </summary>
	void PreCalculate();
	/// <summary>
	/// Comprueba si lo que contiene este conjunto de comportamientos a colisionado y los objetos deben tratar su colisión
	/// </summary>
	/// <returns><c>true</c>, if circle collision was checked, <c>false</c> otherwise.</returns>
	/// <param name="gPosition">Posición global a comprobar las colisiones</param>
	/// <param name="radius">Radio de la colisión de los puntos a comprobar</param>
	/// <param name="collidePosition">Si se produce colisión la posición en la que se ha producido</param>
	/// <param name="penetration">La penetración que ha sucedido en la colisión</param>
	bool CheckCircleCollision(Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration);
	/// <summary>
	/// Comprueba que hayan colisionado este conjunto de comportamientos con un aabb. Devolviendo la posición de la colisión si se ha producido y la penetración en dicha colisión
	/// </summary>
	/// <returns><c>true</c>, si existe la colisión, <c>false</c> en caso contrario</returns>
	/// <param name="aabb">Aabb con el que checkear la colisión</param>
	/// <param name="collidePosition">Posición en la que se ha producido la colisión</param>
	/// <param name="penetration">Penetración existente por la colisión entre ambos objetos</param>
	bool CheckAABBCollision(AABB aabb, out Vector3 collidePosition, out Vector3 penetration);
}
