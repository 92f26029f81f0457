/*
 * Holds the progression steps and the warp step read by ChunksManager. It orders the steps by
 * ascending score, initialises each under this transform, and creates one inactive copy of the
 * default coin pattern parked at x -10000 for the manager to reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunksPreLoader : MonoBehaviour
{
    public List<ChunkProgressionStep> progress;
    public ChunkProgressionStep warpStep;

    public CoinPatternChunkDefinition defaultAutomaticCoinsPattern;

    [HideInInspector]
    public CoinPatternChunkDefinition defaultAutomaticCoinsPatternInstance;

    void Awake()
    {
    }

    void Start()
    {
        // The manager's queue advances by peeking scores, so the steps must be in ascending order.
        progress.Sort(delegate(ChunkProgressionStep x, ChunkProgressionStep y)
        {
            return x.score.CompareTo(y.score);
        });

        progress.ForEach(delegate(ChunkProgressionStep chunkProgression)
        {
            chunkProgression.Init(transform);
        });

        warpStep.Init(transform);

        defaultAutomaticCoinsPatternInstance = Instantiate(defaultAutomaticCoinsPattern) as CoinPatternChunkDefinition;
        defaultAutomaticCoinsPatternInstance.transform.parent = this.transform;
        defaultAutomaticCoinsPatternInstance.transform.position = new Vector3(-10000f, 0f, 0f);
        defaultAutomaticCoinsPatternInstance.gameObject.SetActive(false);
    }
}
