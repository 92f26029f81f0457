using UnityEngine;

/// <summary>
/// Chunk editor marker for EnemyInvincibleBehaviour.
/// </summary>
[GameEntityType(typeof(EnemyInvincibleBehaviour))]
public class EditorEnemy_Invincible : BaseEditorEntity {
}
