using System.Collections.Generic;

/// <summary>
/// A dictionary of values by string key that enumerates as string to object, read and written
/// as T by key.
/// </summary>
public class SODictionary<T> : Dictionary<string, object>
{
	public new T this[string key]
	{
		get { return (T)base[key]; }
		set { base[key] = value; }
	}

	public bool TryGetValue(string key, out T value)
	{
		object found;
		bool has = base.TryGetValue(key, out found);
		value = has ? (T)found : default(T);
		return has;
	}
}
