using UnityEngine;
/// <summary>
/// Interfaz a implementar por aquellos objetos que pueda ser atraidos por el MagnetBonus
/// </summary>
public interface IAttractBehaviour {
	/// <summary>
	/// Funcion que responde a la comprobación de vehículo atractor. Se le pasa el vehículo atractor
	/// y se comprueba si está lo suficientemente cerca del objeto como para atraerlo
	/// </summary>
	/// <returns><c>true</c>, if attract was checked, <c>false</c> otherwise.</returns>
	/// <param name="attractChecker">Vehículo atractor que habrá que comprobar</param>
	bool CheckAttract(ICollisionChecker attractChecker);
	/// <summary>
	/// Atrae al objeto hacia la posición dada
	/// </summary>
	/// <param name="pos">Posición al que se sentirá atraido el objeto</param>
	void Atract(Vector3 pos);
	/// <summary>
	/// Funcion llamada en cada LateUpdate para comprobar que el vehículo atrae a los objetos
	/// </summary>
	void UpdateAttract();
}
