using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the board objects that show gloom: an object on a plot of land not yet bought is polluted.
/// Each registered entity is told its state when it registers and whenever it changes.
/// </summary>
public class PollutableEntityManager : MonoBehaviour
{
	private readonly Dictionary<GameObject, IPollutableEntity> _entities = new Dictionary<GameObject, IPollutableEntity>();

	private readonly Dictionary<GameObject, bool> _polluted = new Dictionary<GameObject, bool>();

	public static PollutableEntityManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>Tells the entity whether the object it stands for is polluted, now and on every change.</summary>
	public void Register(GameObject go, IPollutableEntity entity)
	{
		_entities[go] = entity;
		_polluted[go] = IsPolluted(go);
		entity.SetPolluted(_polluted[go]);
	}

	private void Update()
	{
		foreach (KeyValuePair<GameObject, IPollutableEntity> pair in new List<KeyValuePair<GameObject, IPollutableEntity>>(_entities))
		{
			if (pair.Key == null)
			{
				_entities.Remove(pair.Key);
				_polluted.Remove(pair.Key);
			}
			else if (IsPolluted(pair.Key) != _polluted[pair.Key])
			{
				_polluted[pair.Key] = !_polluted[pair.Key];
				pair.Value.SetPolluted(_polluted[pair.Key]);
			}
		}
	}

	private static bool IsPolluted(GameObject go)
	{
		LandExpansionManager lands = LandExpansionManager.Instance;
		string plot = lands.GetId(go.transform.position);
		return lands.GetLandExpansion(plot) != null && !lands.IsPurchased(plot);
	}
}
