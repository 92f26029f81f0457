using UnityEngine;

/// <summary>
/// Comportamiento que se requiere para las colisiones del cuerpo entre objetos
/// </summary>
public interface IBodyColisionableBehaviour  {
	/// <summary>
	/// Indica si se puede calcular las collisiones 
	/// </summary>
	/// <returns><c>true</c>, if can collide body was caned, <c>false</c> otherwise.</returns>
	bool CanCollideBody();
	/// <summary>
	/// Comprueba si un vehículo con comportamiento IBodyBehaviour ha coalisionado con este objeto y en que posición ha sido
	/// </summary>
	/// <returns><c>true</c>, si los objetos han chocado correctamente, <c>false</c> en caso contrario</returns>
	/// <param name="collisionChecker">Comportamiento de colisiones del vehículo</param>
	/// <param name="collidePos">Posición en la que se ha producido la colisión</param>
	bool CheckBodyCollide(ICollisionChecker collisionChecker, out Vector3 collidePos, out Vector3 penetration);
	/// <summary>
	/// Método a implementar. Se llamará al comportamiento correspondiente cuando un vehículo haya chocado con este vehículo
	/// </summary>
	/// <param name="collidePos">Posición en la que se ha producido el choque</param>
	void OnBodyCollide(Vector3 collidePos, Vector3 penetration);

	/// <summary>
	/// Takes the same collision position and penetration as OnBodyCollide, for blink collisions;
	/// every implementer must provide all three handlers, even when they react the same way.
	/// </summary>
	void OnBodyCollideBlink(Vector3 collidePos, Vector3 penetration);

	/// <summary>
	/// Same arguments as OnBodyCollide, for collisions during a bull rush.
	/// </summary>
	void OnBodyCollideBullRush(Vector3 collidePos, Vector3 penetration);
}
