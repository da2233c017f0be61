using System;
using UnityEngine;

/// <summary>
/// A mill or crop field on the board (its SVDataScript shows its ProtoMill), in the stage of its
/// production: Idle with nothing in it, Active while a recipe waits by game time, Done while the
/// recipe's output waits to be collected. A tap on an idle one opens the recipe tool, a tap on a
/// done one collects it, and a finger going down on a done one opens the harvest drag tool over its
/// group; the harvest tool collects it as it passes over.
/// </summary>
public class MillStage : SVTouchBehavior, IToolInteractDelegate
{
	public const string CollectSource = "mill_collect";

	/// <summary>Raised as a recipe starts, with the item it makes, before its wait is read.</summary>
	public static event Action<MillStage, string> ObjectWaitStarted;

	/// <summary>Raised when a done mill is collected, with its data and the recipe's index.</summary>
	public static event Action<ProtoMill, int> ObjectToolCompleteTap;

	/// <summary>The wait, in seconds, of the recipe starting now instead of its own; -1 for none.</summary>
	public int WaitTimeOverride = -1;

	protected MillStageState _currentState = MillStageState.Idle;
	protected int _activeRecipe = -1;
	private int _lastRecipe = -1;
	private float _doneAt;
	private float _waitSeconds;

	public MillStageState State { get { return _currentState; } }

	public ProtoMill MillData
	{
		get
		{
			SVDataScript script = GetComponent<SVDataScript>();
			return script == null ? null : script.Data as ProtoMill;
		}
	}

	/// <summary>The game time (seconds) at which the active recipe is done.</summary>
	public float DoneAt { get { return _doneAt; } }

	/// <summary>How much of the active recipe's wait has passed, from 0 to 1.</summary>
	public float WaitProgress
	{
		get { return _waitSeconds <= 0f ? 1f : Mathf.Clamp01(1f - (_doneAt - Time.time) / _waitSeconds); }
	}

	/// <summary>A mill whose data says it starts harvestable starts done, with its first recipe.</summary>
	protected virtual void Start()
	{
		ProtoMill data = MillData;
		if (data != null && data.startHarvestable && _currentState == MillStageState.Idle && data.recipeList.Length > 0)
		{
			_activeRecipe = _lastRecipe = 0;
			SetState(MillStageState.Done);
		}
	}

	/// <summary>
	/// Starts the recipe when the mill is idle and its costs can be paid (they are taken); its wait is
	/// WaitTimeOverride if one is set, else the recipe's.
	/// </summary>
	public bool StartRecipe(int recipeIndex)
	{
		ProtoMill data = MillData;
		if (_currentState != MillStageState.Idle || data == null || recipeIndex < 0 || recipeIndex >= data.recipeList.Length)
		{
			return false;
		}
		ProtoMillRecipe recipe = data.recipeList[recipeIndex];
		if (recipe.costs != null && !InventoryHelper.DeductRequirements(recipe.costs, InventoryHelper.Currency, "mill_start", 0))
		{
			return false;
		}
		_activeRecipe = _lastRecipe = recipeIndex;
		if (ObjectWaitStarted != null)
		{
			ObjectWaitStarted(this, recipe.lootItem);
		}
		int wait = WaitTimeOverride >= 0 ? WaitTimeOverride : recipe.waitTime;
		WaitTimeOverride = -1;
		_waitSeconds = wait;
		_doneAt = Time.time + wait;
		SetState(MillStageState.Active);
		return true;
	}

	/// <summary>Starts the last recipe again on an idle mill (a harvested field is sown again).</summary>
	public void AutoStartMill()
	{
		if (_lastRecipe >= 0)
		{
			StartRecipe(_lastRecipe);
		}
	}

	/// <summary>Ends the active recipe's wait now (it is fast finished).</summary>
	public void FinishWait()
	{
		if (_currentState == MillStageState.Active)
		{
			_doneAt = Time.time;
			SetState(MillStageState.Done);
		}
	}

	protected virtual void Update()
	{
		if (_currentState == MillStageState.Active && Time.time >= _doneAt)
		{
			SetState(MillStageState.Done);
		}
	}

	/// <summary>Gives a done mill's output to the inventory and makes it idle again.</summary>
	public virtual void Complete()
	{
		if (_currentState != MillStageState.Done)
		{
			return;
		}
		ProtoMill data = MillData;
		int recipeIndex = _activeRecipe;
		ProtoMillRecipe recipe = data.recipeList[recipeIndex];
		if (!string.IsNullOrEmpty(recipe.lootItem))
		{
			InventoryHelper.Currency.Add(recipe.lootItem, 1, CollectSource);
		}
		_activeRecipe = -1;
		SetState(MillStageState.Idle);
		SVEngineNotifications.RaiseSound(data.collectSound);
		if (ObjectToolCompleteTap != null)
		{
			ObjectToolCompleteTap(data, recipeIndex);
		}
	}

	protected void SetState(MillStageState state)
	{
		_currentState = state;
		OnStateChanged();
	}

	/// <summary>Called after every change of the stage's state.</summary>
	protected virtual void OnStateChanged()
	{
	}

	public override bool OnTouch(SVGestureEvent gesture)
	{
		if (SVGameManager.VisitMode || MillData == null)
		{
			return false;
		}
		if (gesture is SVFingerDownEvent)
		{
			return _currentState == MillStageState.Done && HarvestDragController.Instance.EnterInteractionMode(gameObject, MillData.groupName);
		}
		if (!(gesture is SVTapEvent))
		{
			return false;
		}
		if (_currentState == MillStageState.Done)
		{
			Complete();
			return true;
		}
		return _currentState == MillStageState.Idle && MillRecipeDragController.Instance.EnterInteractionMode(gameObject, MillData);
	}

	/// <summary>The harvest drag tool collects a done mill once.</summary>
	public virtual bool OnInteract(string tool)
	{
		if (tool != HarvestDragController.HARVEST_DRAG_TOOL || _currentState != MillStageState.Done)
		{
			return false;
		}
		Complete();
		return true;
	}
}
