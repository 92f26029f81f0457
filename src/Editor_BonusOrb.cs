using UnityEngine;

/// <summary>
/// Chunk editor marker for RandomBonusOrb.
/// </summary>
[GameEntityType(typeof(RandomBonusOrb))]
public class Editor_BonusOrb : BaseEditorEntity {
}
