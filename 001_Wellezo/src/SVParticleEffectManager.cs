/*
 * Loads particle prefabs by name from Particles/ through SVAssetManager on first request, caching
 * each one so later requests reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The particle effects the board plays, by name: the prefabs under Particles/.</summary>
public class SVParticleEffectManager : MonoBehaviour
{
	public const string Folder = "Particles/";

	private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

	public static SVParticleEffectManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public GameObject GetPrefab(string effectName)
	{
		GameObject prefab;
		if (!_prefabs.TryGetValue(effectName, out prefab))
		{
			// A null load result is cached too, so that name is never loaded again.
			_prefabs[effectName] = prefab = SVAssetManager.Load<GameObject>(Folder + effectName);
		}
		return prefab;
	}
}
