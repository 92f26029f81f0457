/*
 * An editor marker whose GameEntityFieldName-tagged fields carry values for the behaviour named in
 * GameEntityType. By default the activation area has half sizes of 100 in x and in y around
 * activationCenter.
 */
using UnityEngine;

/// <summary>
/// Chunk editor marker for EnemyHorizontalMoveBehaviour.
/// </summary>
[GameEntityType(typeof(EnemyHorizontalMoveBehaviour))]
public class EditorEnemy_HorizontalMove : BaseEditorEntity {
	[GameEntityFieldName("activationCenter")]
	public Vector2 activationCenter = Vector2.zero;
	[GameEntityFieldName("halfSizeX")]
	public float halfSizeX = 100f;
	[GameEntityFieldName("halfSizeY")]
	public float halfSizeY = 100f;
	[GameEntityFieldName("activeLength")]
	public float activeLength;
	[GameEntityFieldName("type")]
	public EnemyHorMoveType type;
	[GameEntityFieldName("moveOnSpawn")]
	public bool moveOnSpawn;
}
