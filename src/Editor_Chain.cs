/*
 * Chunk editor values for a coin chain, which EntityLocator.StartChain copies into the Chain it
 * starts at a hole.
 */
using UnityEngine;

/// <summary>
/// Chunk editor marker for Chain.
/// </summary>
[GameEntityType(typeof(Chain))]
public class Editor_Chain : BaseEditorEntity {
	[GameEntityFieldName("coinPositions")]
	public Vector3[] coinPositions;
	[GameEntityFieldName("relativeToHolecenter")]
	public bool relativeToHolecenter = true;
	[GameEntityFieldName("pitchSound")]
	public float pitchSound = 1f;
}
