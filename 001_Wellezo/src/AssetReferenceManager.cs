/*
 * Keeps Unity objects findable by a type-name key and an object name. Two serialized parallel
 * lists, keys and wrapped object lists, hold the data Unity can save, and a nested dictionary
 * built from them serves lookups. AddObject and GetObjectByName rebuild the dictionary from the
 * lists when it is empty, and AddObject writes the dictionary back to the lists after each new
 * entry so both stay in step. The most recently constructed instance of this exact class is
 * exposed as the static Instance, which OnDestroy clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Wraps one list so that a list of lists can be serialized by Unity, which does not serialize
/// nested lists directly.
/// </summary>
[Serializable]
public class ListWrapper
{
	public List<UnityEngine.Object> list;

	public ListWrapper(List<UnityEngine.Object> newList)
	{
		list = newList;
	}
}

public class AssetReferenceManager : MonoBehaviour
{
	public static AssetReferenceManager Instance;

	[SerializeField]
	private List<string> lookupKeys;

	[SerializeField]
	private List<ListWrapper> lookupObjects;

	private Dictionary<string, Dictionary<string, UnityEngine.Object>> _objectLookupDict = new Dictionary<string, Dictionary<string, UnityEngine.Object>>();

	public AssetReferenceManager()
	{
		// Runs when Unity creates the component, before Awake; subclass instances do not replace
		// Instance.
		if (GetType() == typeof(AssetReferenceManager))
		{
			Instance = this;
		}
	}

	public void OnDestroy()
	{
		Instance = null;
	}

	public void ConvertListsToDictionary()
	{
		// Pairs keys with object lists by index up to the shorter count, ignoring the extras; a
		// repeated key or a repeated object name within one list keeps the later entry.
		for (int i = 0; i < Mathf.Min(lookupKeys.Count, lookupObjects.Count); i++)
		{
			_objectLookupDict[lookupKeys[i]] = new Dictionary<string, UnityEngine.Object>();
			foreach (UnityEngine.Object item in lookupObjects[i].list)
			{
				_objectLookupDict[lookupKeys[i]][item.name] = item;
			}
		}
	}

	public void ConvertDictionaryToLists()
	{
		if (lookupKeys == null)
		{
			lookupKeys = new List<string>();
		}
		if (lookupObjects == null)
		{
			lookupObjects = new List<ListWrapper>();
		}
		lookupKeys.Clear();
		lookupObjects.Clear();
		foreach (KeyValuePair<string, Dictionary<string, UnityEngine.Object>> item in _objectLookupDict)
		{
			lookupKeys.Add(item.Key);
			lookupObjects.Add(new ListWrapper(item.Value.Values.ToList()));
		}
	}

	public void AddObject<T>(T newObject) where T : UnityEngine.Object
	{
		if (_objectLookupDict == null || _objectLookupDict.Count == 0)
		{
			ConvertListsToDictionary();
		}
		// The key is the full type name from typeof(T).ToString(), e.g. "UnityEngine.Material", so
		// GetObjectByName finds the object only with the same T.
		if (!_objectLookupDict.ContainsKey(typeof(T).ToString()))
		{
			_objectLookupDict.Add(typeof(T).ToString(), new Dictionary<string, UnityEngine.Object>());
		}
		// An object whose name is already stored under that type is ignored, and the lists are
		// rewritten only when something was added.
		if (!_objectLookupDict[typeof(T).ToString()].ContainsKey(newObject.name))
		{
			_objectLookupDict[typeof(T).ToString()].Add(newObject.name, newObject);
			ConvertDictionaryToLists();
		}
	}

	public T GetObjectByName<T>(string objectName) where T : UnityEngine.Object
	{
		if (_objectLookupDict == null || _objectLookupDict.Count == 0)
		{
			ConvertListsToDictionary();
		}
		if (_objectLookupDict.ContainsKey(typeof(T).ToString()) && _objectLookupDict[typeof(T).ToString()].ContainsKey(objectName))
		{
			// Returns null through the as-cast if the stored object is not a T.
			return _objectLookupDict[typeof(T).ToString()][objectName] as T;
		}
		return null;
	}
}
