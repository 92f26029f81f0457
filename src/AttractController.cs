using UnityEngine;

/// <summary>
/// The dragon's magnet: while attractEnabled and not blinking, whatever lies within attributeMagnetSize of the head
/// is pulled toward it (through DragonController.StartAttract).
/// </summary>
public class AttractController : MonoBehaviour, ICollisionChecker
{
	public bool attractEnabled = true;

	DragonController dragon;
	bool attracting;
	Vector3 headPos;

	void Awake()
	{
		GameDependencies.attractController = this;
	}

	public void SetDependencies()
	{
		dragon = GameDependencies.dragon;
	}

	void Update()
	{
		// The magnet rests while the dragon blinks after a crash, so what it touched can fall behind.
		if ((attractEnabled && !dragon.Blinking) == attracting) {
			return;
		}
		attracting = !attracting;
		if (attracting) {
			dragon.StartAttract(this);
		} else {
			dragon.StopAttract(this);
		}
	}

	public void PreCalculate()
	{
		headPos = dragon.headT.position;
	}

	public bool CheckCircleCollision(Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration)
	{
		return DragonNodeCollision.Circle(headPos, dragon.attributeMagnetSize, gPosition, radius, out collidePosition, out penetration);
	}

	public bool CheckAABBCollision(AABB aabb, out Vector3 collidePosition, out Vector3 penetration)
	{
		return DragonNodeCollision.Box(headPos, dragon.attributeMagnetSize, aabb, out collidePosition, out penetration);
	}
}
