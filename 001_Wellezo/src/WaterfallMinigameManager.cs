using System.Linq;
using UnityEngine;

/// <summary>
/// The waterfall minigames' helpers that other screens share: doobers sprayed toward a HUD target,
/// and the game data's first minigame, the bubble shooter.
/// </summary>
public class WaterfallMinigameManager : MonoBehaviour
{
	public static WaterfallMinigameManager Instance { get; private set; }

	public ProtoWaterfallMiniGame _minigame1Data;

	private void Awake()
	{
		Instance = this;
		ProtoWaterfall waterfall = SVProtoDatabase.GetDataByType<ProtoWaterfall>(false).Values.FirstOrDefault();
		_minigame1Data = waterfall == null || waterfall.miniGameData == null ? null : waterfall.miniGameData.Values.FirstOrDefault();
	}

	/// <summary>
	/// Sprays the amount of the item from the position as dooberCount doobers flying to the HUD
	/// target; with grant they also grant the item.
	/// </summary>
	public static void SprayUIDoober(string itemId, int amount, Vector3 position, string dooberTarget, bool grant = false, int dooberCount = 1)
	{
		if (SVUIManager.Instance != null && !string.IsNullOrEmpty(itemId))
		{
			SVUIManager.Instance.SprayUIDoobersForResource(itemId, amount, dooberCount, position, 0f, false, 0, default(Color), true, grant, 0f, 0f);
		}
	}
}
