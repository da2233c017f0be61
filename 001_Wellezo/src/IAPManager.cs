using System;
using UnityEngine;

/// <summary>
/// The store's offers over the shipped purchases: which the player may be shown, and the
/// packages viewed.
/// </summary>
public class IAPManager : MonoBehaviour
{
	public static IAPManager Instance { get; private set; }

	/// <summary>Raised when the player is shown a package.</summary>
	public static event Action<ProtoInAppPurchase> ViewPackage;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public static void RaiseViewPackage(ProtoInAppPurchase iap)
	{
		ViewPackage?.Invoke(iap);
	}

	/// <summary>Whether the player, levelsAhead levels on, meets the purchase's level unlock and custom requirement.</summary>
	public bool MeetsRequirements(ProtoInAppPurchase iap, int levelsAhead)
	{
		return SVLevelManager.Instance.Level + levelsAhead >= iap.levelUnlock
			&& iap.customRequirement.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(iap));
	}
}
