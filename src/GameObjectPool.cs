using System.Collections.Generic;

/// <summary>
/// A fixed set of objects handed out in turn; after the last one it starts again from the first.
/// </summary>
public class GameObjectPool<T> {
	private List<T> objects = new List<T>();

	private int next = 0;

	public void AddObj(T obj) {
		objects.Add(obj);
	}

	public T GetObject() {
		T obj = objects[next];
		next = (next + 1) % objects.Count;
		return obj;
	}
}
