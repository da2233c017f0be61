using System.Linq;
using UnityEngine;

/// <summary>
/// Treasure hunting: the mode in which the player searches the farm with nets, whose search times
/// the treasure hunt data (ProtoTreasureHunt) gives; its tutorial runs while the quest
/// TreasureHunting_FTUE is active.
/// </summary>
public class TreasureHuntingManager : MonoBehaviour
{
	public const string FtueQuestId = "TreasureHunting_FTUE";

	public static TreasureHuntingManager Instance;

	public bool IsTreasureHuntingMode { get; private set; }

	public void Awake()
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

	public static bool IsFtueActive()
	{
		return SVQuestManager.isQuestActive(FtueQuestId);
	}

	/// <summary>A net's cost in the currency, as the active boosts' cost modifiers change it.</summary>
	public static int getNetCost(string netType, int cost, string currency)
	{
		if (BoostManager.Instance != null)
		{
			foreach (Boost boost in BoostManager.Instance.ActiveBoosts)
			{
				cost = (int)boost.ApplyBoost(cost, BoostModifierType.Cost, currency);
			}
		}
		return cost;
	}

	/// <summary>Seconds a search with the net takes (its expression, else its search time); 0 for a net the data does not list.</summary>
	public int GetSearchToolDuration(string netType)
	{
		ProtoTreasureHuntTool tool = SVProtoDatabase.GetDataByType<ProtoTreasureHunt>(true).Values
			.SelectMany(hunt => hunt.searchTools).FirstOrDefault(t => t.tool == netType);
		if (tool == null)
		{
			return 0;
		}
		return tool.searchTimeExpression == null ? tool.searchTime : tool.searchTimeExpression.EvaluateOrDefault(tool.searchTime);
	}

	public void StartTreasureHuntingMode()
	{
		IsTreasureHuntingMode = true;
		StatManager.Instance.TrackCount("game_actions", "treasure_hunting", "mode", "start", null);
	}

	public void StopTreasureHuntingMode()
	{
		if (IsTreasureHuntingMode)
		{
			IsTreasureHuntingMode = false;
			StatManager.Instance.TrackCount("game_actions", "treasure_hunting", "mode", "stop", null);
		}
	}
}
