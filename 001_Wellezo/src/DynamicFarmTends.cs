/*
 * Lets this object override a ruin's position arrays and tend objects while it exists. Static
 * per-ruin lists act as stacks shared by all instances. The ruin's own value sits at the bottom,
 * each override goes on top, and the ruin field always takes the top entry. Update pushes once
 * HeroManager can find the ruin, and OnDestroy pops unless the application is quitting. After
 * either pass, Reposition is called on each hero at the ruin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicFarmTends : MonoBehaviour
{
	/// <summary>
	/// Push and Pop both fit this shape, so one Process routine can apply either one to every
	/// field.
	/// </summary>
	private delegate void Worker<T>(ref T dst, Dictionary<string, List<T>> dict, T src, Func<T, bool> isEmpty);

	public string RuinId;

	public bool RelativeToRuin;

	public GameObject[] FarmHand_Positions;

	public GameObject[] Dog_Positions;

	public GameObject[] Cat_Positions;

	public GameObject[] LimitedTime_Positions;

	public GameObject[] CollectibleAnimal_Positions;

	public GameObject DefaultTends;

	public GameObject DoneTends;

	public GameObject DooberTends;

	private bool done;

	private bool quitting;

	/// <summary>
	/// Keyed by RuinId and shared by all instances, so several overrides on one ruin stack in
	/// order.
	/// </summary>
	private static Dictionary<string, List<GameObject[]>> sFarmHand_Positions = new Dictionary<string, List<GameObject[]>>();

	private static Dictionary<string, List<GameObject[]>> sDog_Positions = new Dictionary<string, List<GameObject[]>>();

	private static Dictionary<string, List<GameObject[]>> sCat_Positions = new Dictionary<string, List<GameObject[]>>();

	private static Dictionary<string, List<GameObject[]>> sLimitedTime_Positions = new Dictionary<string, List<GameObject[]>>();

	private static Dictionary<string, List<GameObject[]>> sCollectibleAnimal_Positions = new Dictionary<string, List<GameObject[]>>();

	private static Dictionary<string, List<GameObject>> sDefaultTends = new Dictionary<string, List<GameObject>>();

	private static Dictionary<string, List<GameObject>> sDoneTends = new Dictionary<string, List<GameObject>>();

	private static Dictionary<string, List<GameObject>> sDooberTends = new Dictionary<string, List<GameObject>>();

	private void Push<T>(ref T dst, Dictionary<string, List<T>> dict, T src, Func<T, bool> isEmpty)
	{
		if (!isEmpty(src))
		{
			List<T> value;
			// The first override for a ruin seeds the list with the ruin's current value so it can
			// be restored later.
			if (!dict.TryGetValue(RuinId, out value))
			{
				value = new List<T>(0);
				dict[RuinId] = value;
				value.Add(dst);
			}
			// The newest override goes to index 0 and becomes the ruin's value, e.g. [original]
			// becomes [B, original], then [C, B, original].
			value.Insert(0, src);
			dst = value[0];
		}
	}

	private void Pop<T>(ref T dst, Dictionary<string, List<T>> dict, T src, Func<T, bool> isEmpty)
	{
		if (!isEmpty(src))
		{
			List<T> value;
			if (!dict.TryGetValue(RuinId, out value))
			{
				value = new List<T>(0);
				dict[RuinId] = value;
				value.Add(dst);
			}
			// Removing from anywhere keeps the ruin on the newest remaining entry: in [C, B,
			// original], removing B keeps C. Once only the seeded value is left, it is restored
			// and the entry dropped, so a later push seeds again.
			value.Remove(src);
			dst = value[0];
			if (value.Count == 1)
			{
				dict.Remove(RuinId);
			}
		}
	}

	/// <summary>
	/// A null or empty source leaves the ruin's field untouched by both Push and Pop.
	/// </summary>
	private bool IsEmptyArray(GameObject[] array)
	{
		return array == null || array.Length < 1;
	}

	private bool IsEmptyGameObject(GameObject go)
	{
		return go == null;
	}

	private void Process(Worker<GameObject[]> aw, Worker<GameObject> gw, RuinBehavior ruin)
	{
		aw(ref ruin.FarmHand_Positions, sFarmHand_Positions, FarmHand_Positions, IsEmptyArray);
		aw(ref ruin.Dog_Positions, sDog_Positions, Dog_Positions, IsEmptyArray);
		aw(ref ruin.Cat_Positions, sCat_Positions, Cat_Positions, IsEmptyArray);
		aw(ref ruin.LimitedTime_Positions, sLimitedTime_Positions, LimitedTime_Positions, IsEmptyArray);
		aw(ref ruin.CollectibleAnimal_Positions, sCollectibleAnimal_Positions, CollectibleAnimal_Positions, IsEmptyArray);
		gw(ref ruin.DefaultTends, sDefaultTends, DefaultTends, IsEmptyGameObject);
		gw(ref ruin.DoneTends, sDoneTends, DoneTends, IsEmptyGameObject);
		gw(ref ruin.DooberTends, sDooberTends, DooberTends, IsEmptyGameObject);
	}

	private void Process(Worker<GameObject[]> aw, Worker<GameObject> gw)
	{
		// Without the manager or the ruin, neither the swap nor any repositioning happens.
		if (!(HeroManager.Instance == null))
		{
			RuinBehavior location = HeroManager.Instance.GetLocation(RuinId);
			if (!(location == null))
			{
				Process(aw, gw, location);
				List<string> heroesAtLocation = HeroManager.Instance.GetHeroesAtLocation(RuinId);
				foreach (string item in heroesAtLocation)
				{
					if (item != null)
					{
						HeroBehavior hero = HeroManager.Instance.GetHero(item);
						if (!(hero == null))
						{
							hero.Reposition();
						}
					}
				}
			}
		}
	}

	private void Update()
	{
		// Polls every frame until the ruin is registered, then pushes once; done keeps the push
		// from repeating.
		if (!done)
		{
			RuinBehavior location = HeroManager.Instance.GetLocation(RuinId);
			if (!(location == null))
			{
				done = true;
				Process(Push, Push);
				if (RelativeToRuin)
				{
					base.transform.position = location.transform.position;
				}
			}
		}
	}

	private void OnApplicationQuit()
	{
		// Unity sends OnApplicationQuit before destroying objects at exit, so shutdown skips the
		// pop and the repositioning.
		quitting = true;
	}

	private void OnDestroy()
	{
		if (!quitting)
		{
			Process(Pop, Pop);
		}
	}
}
