/*
 * Adds a flag to the chunk build telling whether any gathered entity is exactly an Editor_Chain,
 * not a subclass.
 */
using UnityEngine;

public class ChunkDefinitionX : ChunkDefinition
{
    [HideInInspector]
    public bool hasChain;

    public override void BuildChunkDefinition()
    {
        base.BuildChunkDefinition();

        hasChain = entities.Exists(delegate(BaseEditorEntity entity)
        {
            return (entity.GetType() == typeof(Editor_Chain));
        });
    }
}
