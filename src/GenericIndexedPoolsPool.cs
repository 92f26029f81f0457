using System;
using System.Collections.Generic;

/// <summary>
/// Named pools of one item type; an item's poolId routes it back to its pool on Release.
/// </summary>
public class GenericIndexedPoolsPool<T> where T : IGenericIndexedPoolItem
{
	public List<GenericIndexedPool<T>> pools = new List<GenericIndexedPool<T>>();
	Dictionary<string, int> ids = new Dictionary<string, int>();

	protected int CreatePool(int size, string name, Func<T> create, Action<T> release) {
		int id = pools.Count;
		pools.Add(new GenericIndexedPool<T>(size, () => { T item = create(); item.poolId = id; return item; }, release));
		ids[name] = id;
		return id;
	}

	/// <summary>
	/// A free item of pool id, or null when the pool is exhausted or unknown.
	/// </summary>
	public T Get(int id) {
		if(id < 0 || id >= pools.Count) {
			return default(T);
		}
		return pools[id].get();
	}

	public T Get(string name) {
		int id;
		if(!ids.TryGetValue(name, out id)) {
			return default(T);
		}
		return pools[id].get();
	}

	public void Release(T item) {
		pools[item.poolId].free(item);
	}
}
