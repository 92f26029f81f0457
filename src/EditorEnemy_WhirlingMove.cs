using UnityEngine;

/// <summary>
/// Chunk editor marker for EnemyFreeMoveBehaviour.
/// </summary>
[GameEntityType(typeof(EnemyFreeMoveBehaviour))]
public class EditorEnemy_WhirlingMove : BaseEditorEntity {
	[GameEntityFieldName("dist")]
	public float dist;
}
