using UnityEngine;

/// <summary>
/// Comportamiento requerido para un AttackColisionChecker
/// </summary>
public interface IAttackColisionableBehaviour  {
	/// <summary>
	/// Devuelve si este comportamiento puede colisionar los ataques
	/// </summary>
	bool CanCollideAttack();
	/// <summary>
	/// Notifica que se ha chocado con un ataque
	/// </summary>
	void AttackCollide(ICollisionChecker collisionChecker);
}
