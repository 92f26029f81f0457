using UnityEngine;

/// <summary>
/// Chunk editor marker for TextEntityBehaviour.
/// </summary>
[GameEntityType(typeof(TextEntityBehaviour))]
public class Editor_Text : BaseEditorEntity {
	[GameEntityFieldName("text")]
	public string text;
}
