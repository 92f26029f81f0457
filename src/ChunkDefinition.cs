/*
 * Gathers every editor entity under this object, stores each one's local position as its chunk
 * position and sorts them by ascending y so readers can walk them bottom to top. It runs on Awake,
 * and subclasses extend the virtual build.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunkDefinition : MonoBehaviour
{
    [HideInInspector]
    public bool showName;

    [HideInInspector]
    public List<BaseEditorEntity> entities = new List<BaseEditorEntity>();

    Editor_Text nameEntity;

    void Awake()
    {
        BuildChunkDefinition();
    }

    public virtual void BuildChunkDefinition()
    {
        entities.Clear();

        // The name text is created before the child scan, so it is gathered as an entity too.
        if (showName)
            AddNameEntity();

        entities.AddRange(GetComponentsInChildren<BaseEditorEntity>());

        foreach (BaseEditorEntity entity in entities)
        {
            entity.chunkPosition = entity.transform.localPosition;
        }

        entities.Sort(delegate(BaseEditorEntity x, BaseEditorEntity y)
        {
            return x.chunkPosition.y.CompareTo(y.chunkPosition.y);
        });
    }

    public void AddNameEntity()
    {
        if (nameEntity != null) return;

        GameObject nameObject = new GameObject();
        nameEntity = nameObject.AddComponent<Editor_Text>();
        // Keeps the text before the first '(', so "Jump (Clone)" becomes "Jump ".
        nameEntity.text = this.gameObject.name.Split('(') [0];

        nameObject.transform.parent = this.transform;
        nameObject.transform.localPosition = new Vector3(0f, 1f, 0f);
    }
}
