using UnityEngine;

/// <summary>
/// Chunk editor marker for EntityWarpFinisherBehaviour.
/// </summary>
[GameEntityType(typeof(EntityWarpFinisherBehaviour))]
public class Editor_WarpFinisher : BaseEditorEntity {
}
