using System.Linq;
using Game.Waterfall;
using UnityEngine;

/// <summary>
/// The waterfall's bubble-shooter minigame: its cells laid out from the current template, the fruits
/// the fallen cells collect, and what reward cells spray: LTA tokens, or a roll of the data
/// template's silver or gold loot table. When no cell is left in play the next template is drawn.
/// Closing it goes back to the waterfall's screen.
/// </summary>
public class WaterfallMinigame1ViewModel : ViewModelBase
{
	protected const string DOOBER_TARGET_LTA_ID = "LTADooberTargetMainScreen";
	protected const string LTA_TOKEN_ID = "Dummy_Waterfall_LTA_Token";

	public static WaterfallMinigame1ViewModel Instance { get; private set; }

	public GameObject bottomBoundary;
	public WaterfallMinigame1Animator animator;
	public WaterfallMinigame1CellViewModel[] cells;

	/// <summary>The cell types (WaterfallMinigame1CellType values) of the layout, by cell index.</summary>
	public int[] currentTemplate;

	public int fruitsCollected;

	private Vector3[] _cellPositions;

	public ProtoWaterfallMiniGame MinigameData { get; private set; }

	/// <summary>The data template of the round, drawn by its weight: its loot tables and LTA amount.</summary>
	public ProtoWaterfallMiniGameTemplate TemplateData { get; private set; }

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

	/// <summary>Lays out the cells for the minigame's data (models[0]).</summary>
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		MinigameData = models.Length > 0 ? models[0] as ProtoWaterfallMiniGame : null;
		_cellPositions = cells.Select(c => c.transform.localPosition).ToArray();
		StartRound();
	}

	private void StartRound()
	{
		ProtoWaterfallMiniGameTemplate[] templates = MinigameData == null ? null : MinigameData.minigameTemplates;
		if (templates != null && templates.Length > 0)
		{
			int roll = Random.Range(0, templates.Sum(t => t.chooseWeight));
			TemplateData = templates.FirstOrDefault(t => (roll -= t.chooseWeight) < 0) ?? templates[0];
		}
		for (int i = 0; i < cells.Length; i++)
		{
			cells[i].transform.localPosition = _cellPositions[i];
			cells[i].Initialize(this, TemplateData, i);
		}
	}

	/// <summary>Adds the template's LTA tokens to the waterfall, sprayed from the cell's position.</summary>
	public void sprayAndGrantLTADoober(Vector3 position)
	{
		int amount = TemplateData == null ? 1 : TemplateData.ltaAmountExpression.EvaluateOrDefault(1);
		WaterfallMinigameManager.SprayUIDoober(LTA_TOKEN_ID, amount, position, DOOBER_TARGET_LTA_ID);
		WaterfallManager.Instance.AddLTAToken(amount);
	}

	/// <summary>Rolls the template's gold or silver loot table and grants its rewards from the position.</summary>
	public void sprayRewardDoober(Vector3 position, WaterfallMinigame1CellType cellType)
	{
		if (TemplateData == null)
		{
			return;
		}
		string lootTableId = cellType == WaterfallMinigame1CellType.goldReward ? TemplateData.goldLootTableId : TemplateData.silverLootTableId;
		int index = 0;
		foreach (BaseReward reward in LootTableManager.Instance.RollRewards(lootTableId))
		{
			(reward as ItemReward)?.GrantWithDoobers(position, index++);
		}
	}

	/// <summary>The close button: the minigame ends and the waterfall's screen opens again.</summary>
	public void OnCloseClicked()
	{
		SVUIManager.Instance.CloseDialog(gameObject);
		WaterfallManager.Instance.ShowAppropriateDialog();
	}

	/// <summary>Once no cell is still in play, the next round is laid out.</summary>
	public void checkTransitionToNewTemplate()
	{
		if (cells.All(c => c.currentState == WaterfallMinigame1CellCurrentState.inactive))
		{
			StartRound();
		}
	}
}
