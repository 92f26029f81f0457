using UnityEngine;

/// <summary>
/// Chunk editor marker for EnemyStillBehaviourSprite.
/// </summary>
[GameEntityType(typeof(EnemyStillBehaviourSprite))]
public class EditorEnemy_Still : BaseEditorEntity {
}
