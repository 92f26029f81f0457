/*
 * Contract for objects that draw their own editor gizmos.
 */
using UnityEngine;

public interface IDrawGizmosBehaviour  {
	void OnDrawGizmos();
}
