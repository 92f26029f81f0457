using System;
using System.Collections.Generic;

/// <summary>
/// A pool of at most size items, made on demand by create. Live items are packed in poolItems[0, current);
/// free swaps a released item with the last live one through item.index.
/// </summary>
public class GenericIndexedPool<T> where T : IGenericPoolItem
{
	public List<T> poolItems = new List<T>();
	public int current;

	int size;
	Func<T> create;
	Action<T> release;

	public GenericIndexedPool(int size, Func<T> create, Action<T> release) {
		this.size = size;
		this.create = create;
		this.release = release;
	}

	/// <summary>
	/// The next free item, or null (default) when all size items are live.
	/// </summary>
	public T get() {
		if(current == poolItems.Count) {
			if(current >= size) {
				return default(T);
			}
			poolItems.Add(create());
		}
		T item = poolItems[current];
		item.index = current;
		current++;
		return item;
	}

	public void free(T item) {
		release(item);
		current--;
		T last = poolItems[current];
		poolItems[item.index] = last;
		last.index = item.index;
		poolItems[current] = item;
		item.index = current;
	}
}
