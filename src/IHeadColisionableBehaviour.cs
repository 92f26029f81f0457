/*
 * Contract for objects the head can hit: a check that outputs collision position and penetration,
 * and handlers for plain, blink and bull-rush collisions that take those values.
 */
using UnityEngine;

public interface IHeadColisionableBehaviour
{
    bool CanCollideHead();
    bool CheckHeadCollide(	ICollisionChecker collisionChecker,
							out Vector3 collidePos,
							out Vector3 penetration
							);
    void OnHeadCollide(Vector3 collidePos, Vector3 penetration);
    void OnHeadCollideBlink(Vector3 collidePos, Vector3 penetration);
    void OnHeadCollideBullRush(Vector3 collidePos, Vector3 penetration);
}
