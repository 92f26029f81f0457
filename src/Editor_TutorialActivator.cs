using UnityEngine;

/// <summary>
/// Chunk editor marker for TutorialEntityActivationBehaviour.
/// </summary>
[GameEntityType(typeof(TutorialEntityActivationBehaviour))]
public class Editor_TutorialActivator : BaseEditorEntity {
}
