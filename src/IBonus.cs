/*
 * Contract for a bonus that is bound to a SpriteEntity and activated at a Vector3 position.
 */
using UnityEngine;

public interface IBonus  {
	void Start();
	void Update();
	void SetEntity(SpriteEntity entity);
	void Activate(Vector3 position);
	void SetBonusMultiplierON(Entity ent);
	void SetBonusMultiplierOFF(Entity ent);
}
