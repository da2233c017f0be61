using UnityEngine;

/// <summary>
/// The lighthouse merchant on the board: open while its data's open expression holds; its first
/// tutorial is finished once the flag LighthouseFirstFtue is set.
/// </summary>
public class LighthouseMerchantBehavior : MonoBehaviour
{
	public static LighthouseMerchantBehavior Instance;

	public string merchantId = "Lighthouse_01";

	public static bool isFirstFtueFinished()
	{
		return InventoryHelper.GetFlag("LighthouseFirstFtue") > 0;
	}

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

	public bool IsLighthouseMerchantOpen()
	{
		ProtoMerchant merchant = SVProtoDatabase.GetDataByTypeAndId<ProtoMerchant>(merchantId);
		return merchant != null && (merchant.openExpression == null || merchant.openExpression.EvaluateOrDefault(false));
	}
}
