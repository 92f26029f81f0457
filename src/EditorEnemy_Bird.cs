using UnityEngine;

/// <summary>
/// Chunk editor marker for EnemyBirdBehaviour.
/// </summary>
[GameEntityType(typeof(EnemyBirdBehaviour))]
public class EditorEnemy_Bird : BaseEditorEntity {
}
