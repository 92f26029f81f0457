using UnityEngine;

/// <summary>
/// Chunk editor marker for CoinNormalBehaviour.
/// </summary>
[GameEntityType(typeof(CoinNormalBehaviour))]
public class Editor_Coin : BaseEditorEntity {
}
