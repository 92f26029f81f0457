/*
 * Interfaces for pooled items that hold an index, and optionally a pool id as well.
 */
using UnityEngine;

public interface IGenericPoolItem
{
    int index { get; set; }
}

public interface IGenericIndexedPoolItem : IGenericPoolItem
{
    int poolId { get; set; }
}
