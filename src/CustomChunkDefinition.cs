/*
 * A chunk definition tagged with a path id, which is -1 by default.
 */
using UnityEngine;

public class CustomChunkDefinition : ChunkDefinition
{
    public int pathId = -1;
}
