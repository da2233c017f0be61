using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A doober: a reward that pops out where it was earned, waits PauseTime, flies to its HUD counter
/// (the HUD element named for its target or item, else the HUD itself) and is collected there: the amount is added to
/// the player's currencies unless disableGrant, and DooberCollected is raised with the item id.
/// </summary>
public class SVDoober : MonoBehaviour
{
	public const float FlySeconds = 0.5f;

	public static event Action<string> DooberCollected;

	public string ItemId;
	public int Amount;
	public float PauseTime;
	public float customSize = 1f;
	public bool DisperseOnMap;
	public bool DestinationIsHud = true;
	public bool disableGrant;
	public bool AllowMaxOverflow;
	public Color TextColor = Color.white;
	public string DooberTargetId;
	public Action OnCollected;

	public bool Collected { get; private set; }

	private IEnumerator Start()
	{
		transform.localScale = Vector3.one * customSize;
		yield return new WaitForSeconds(PauseTime);
		GameObject target = HUD.getHUDElementByName(string.IsNullOrEmpty(DooberTargetId) ? ItemId : DooberTargetId);
		if (target == null && SVUIManager.Instance != null)
		{
			target = SVUIManager.Instance.CurrentHud;
		}
		Vector3 start = transform.position;
		for (float t = 0f; target != null && t < FlySeconds; t += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(start, target.transform.position, t / FlySeconds);
			yield return null;
		}
		Collect();
	}

	private void Collect()
	{
		Collected = true;
		if (!disableGrant)
		{
			InventoryHelper.Currency.Add(ItemId, Amount, "doober", true, null, AllowMaxOverflow);
		}
		DooberCollected?.Invoke(ItemId);
		OnCollected?.Invoke();
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
