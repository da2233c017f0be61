using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// A mill or crop field on the board (its SVDataScript shows its ProtoMill), in the stage of its
/// production: Idle with nothing in it, Active while a recipe waits by game time, Done while the
/// recipe's output waits to be collected. A tap on an idle one opens the recipe tool, a tap on a
/// done one collects it, and a finger going down on a done one opens the harvest drag tool over its
/// group; the harvest tool collects it as it passes over. A harvest that the farm's storage has no
/// space for opens the storage's upgrade dialog instead. The board's save keeps the stage's
/// production.
/// </summary>
public class MillStage : SVTouchBehavior, IToolInteractDelegate, IUserBlobCallbacksSimple
{
	public const string CollectSource = "mill_collect";

	/// <summary>Raised as a recipe starts, with the item it makes, before its wait is read.</summary>
	public static event Action<MillStage, string> ObjectWaitStarted;

	/// <summary>Raised when a done mill is collected, with its data and the recipe's index.</summary>
	public static event Action<ProtoMill, int> ObjectToolCompleteTap;

	/// <summary>The wait, in seconds, of the recipe starting now instead of its own; -1 for none.</summary>
	public int WaitTimeOverride = -1;

	public const string IS_DOOBERING_PROPERTY_NAME = "IsDoobering";

	/// <summary>Raised as a property of the stage (its doobering) changes.</summary>
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>Whether a speed seed may shorten the wait.</summary>
	public bool useSpeedSeed = true;

	/// <summary>Seconds the doobers of a harvest stay out (the stage is doobering).</summary>
	public int DooberWait = 2;

	public FastFinish fastFinishComponent;

	public int numTimesHarvested;

	/// <summary>Whether the stage is cooling down after its last harvest (it has expired).</summary>
	public bool isCoolDown;

	protected MillStageState _currentState = MillStageState.Idle;
	protected int _activeRecipe = -1;
	private int _lastRecipe = -1;
	private float _doneAt;
	private float _waitSeconds;
	/// <summary>The active recipe's wait with the boosts applied; -1 before it is calculated.</summary>
	protected int _waitTimeBoost = -1;
	protected bool _waitTimeBoostCalculated;
	/// <summary>The unix time of the last harvest's doobers; 0 for none out.</summary>
	protected long _dooberTime;
	protected bool _isDoobering;
	/// <summary>Whether the stage's production came from the save (a restored stage doesn't start harvestable).</summary>
	private bool _restored;

	public MillStageState State { get { return _currentState; } }

	public bool IsDoobering { get { return _isDoobering; } }

	protected ProtoMill ProtoData { get { return MillData; } }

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

	/// <summary>A new mill whose data says it starts harvestable starts done, with its first recipe.</summary>
	protected virtual void Start()
	{
		if (fastFinishComponent == null)
		{
			fastFinishComponent = GetComponentInChildren<FastFinish>();
		}
		if (fastFinishComponent != null)
		{
			disableSkipHarvestableDeco();
		}
		checkExpiryKey();
		ProtoMill data = MillData;
		if (data != null && data.startHarvestable && !_restored && _currentState == MillStageState.Idle && data.recipeList.Length > 0)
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
		_waitTimeBoost = -1;
		calculateWaitTimeBoost();
		int wait = WaitTimeOverride >= 0 ? WaitTimeOverride : _waitTimeBoost;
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
		UpdateDooberingState();
	}

	/// <summary>The recipe the stage makes now.</summary>
	public virtual ProtoMillRecipe calcActiveRecipe()
	{
		return ProtoData.recipeList[_activeRecipe];
	}

	/// <summary>The recipe the stage makes now, or null when it makes none.</summary>
	public virtual ProtoMillRecipe getActiveRecipe()
	{
		return _activeRecipe >= 0 && _activeRecipe < ProtoData.recipeList.Length ? ProtoData.recipeList[_activeRecipe] : null;
	}

	/// <summary>Whether the mill starts its recipe again by itself once harvested (a crop field).</summary>
	public static bool IsAutoStartMill(ProtoMill data)
	{
		return data.startHarvestable;
	}

	/// <summary>The active recipe's wait with the active grow time boosts applied.</summary>
	public virtual void calculateWaitTimeBoost()
	{
		ProtoMillRecipe recipe = calcActiveRecipe();
		_waitTimeBoost = BoostManager.ApplyBoost(recipe.waitTime, BoostModifierType.GrowTime, recipe.lootItem, IsAutoStartMill(ProtoData), _activeRecipe + 1, ProtoData.recipeList.Length);
		_waitTimeBoostCalculated = true;
	}

	/// <summary>A harvestable deco's wait can't be fast finished.</summary>
	public virtual void disableSkipHarvestableDeco()
	{
	}

	/// <summary>Whether the stage's doobers are counted: it has its data.</summary>
	protected bool CheckDooberExpression()
	{
		return ProtoData != null;
	}

	/// <summary>The stage is doobering for DooberWait seconds after a harvest.</summary>
	public virtual void UpdateDooberingState()
	{
		bool doobering = CheckDooberExpression() && _dooberTime > 0 && SVTime.CurrentUnix() < _dooberTime + DooberWait;
		if (doobering != _isDoobering)
		{
			_isDoobering = doobering;
			NotifyPropertyChanged(IS_DOOBERING_PROPERTY_NAME);
		}
		if (!doobering)
		{
			_dooberTime = 0;
		}
	}

	protected void NotifyPropertyChanged(string propertyName)
	{
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>Whether a harvestable deco has been harvested all the times it may be.</summary>
	public virtual bool isHarvestableDecoExpired()
	{
		return false;
	}

	/// <summary>An expired stage cools down.</summary>
	public virtual void checkExpiryKey()
	{
		isCoolDown = _currentState == MillStageState.Expired;
	}

	/// <summary>
	/// What a harvest gives: one of the recipe's item, plus what each active doober boost adds,
	/// which lootBoostAmounts gets by boost.
	/// </summary>
	public virtual Dictionary<string, int> calcDoobers(string lootIdDoober, Dictionary<Boost, Dictionary<string, int>> lootBoostAmounts)
	{
		Dictionary<string, int> doobers = new Dictionary<string, int>();
		if (string.IsNullOrEmpty(lootIdDoober))
		{
			return doobers;
		}
		doobers[lootIdDoober] = 1;
		if (BoostManager.Instance != null)
		{
			foreach (Boost boost in BoostManager.Instance.ActiveBoosts)
			{
				// The doober modifiers change a dictionary of drops in place.
				var boosted = new Dictionary<string, int> { { lootIdDoober, 1 } };
				boost.ApplyBoost(boosted, BoostModifierType.Doobers, lootIdDoober);
				int extra = boosted[lootIdDoober] - 1;
				if (extra > 0)
				{
					lootBoostAmounts[boost] = new Dictionary<string, int> { { lootIdDoober, extra } };
					doobers[lootIdDoober] += extra;
				}
			}
		}
		return doobers;
	}

	/// <summary>Gives a done mill's output to the inventory and makes it idle again.</summary>
	public virtual void Complete()
	{
		Harvest();
	}

	/// <summary>
	/// Gives a done stage's doobers to the inventory and makes it idle again, or expired once it may
	/// be harvested no more.
	/// </summary>
	protected void Harvest()
	{
		if (_currentState != MillStageState.Done)
		{
			return;
		}
		ProtoMill data = MillData;
		int recipeIndex = _activeRecipe;
		Dictionary<string, int> doobers = calcDoobers(calcActiveRecipe().lootItem, new Dictionary<Boost, Dictionary<string, int>>());
		StorageCheckResult storage = FarmStorageManager.Instance.CheckForOverflow(doobers);
		if (!storage.success)
		{
			FarmStorageManager.ShowUpgradeDialog(storage);
			return;
		}
		foreach (KeyValuePair<string, int> doober in doobers)
		{
			InventoryHelper.Currency.Add(doober.Key, doober.Value, CollectSource);
		}
		numTimesHarvested++;
		_dooberTime = SVTime.CurrentUnix();
		UpdateDooberingState();
		_activeRecipe = -1;
		SetState(isHarvestableDecoExpired() ? MillStageState.Expired : MillStageState.Idle);
		checkExpiryKey();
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
		SVGameManager.RequestSaveUserBlob();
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

	/// <summary>The stage's production: its state, recipes, the wait it has left and its harvests.</summary>
	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("state", _currentState.ToString());
		data.Add("activeRecipe", _activeRecipe);
		data.Add("lastRecipe", _lastRecipe);
		data.Add("waitSeconds", _waitSeconds);
		data.Add("waitLeft", Mathf.Max(0f, _doneAt - Time.time));
		data.Add("savedAt", SVTime.CurrentUnix());
		data.Add("harvests", numTimesHarvested);
		return data;
	}

	/// <summary>The saved production goes on: the wait left is less the time since the save.</summary>
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_currentState = (MillStageState)Enum.Parse(typeof(MillStageState), membersAndValues.GetOrDefault("state", MillStageState.Idle.ToString()));
		_activeRecipe = membersAndValues.GetOrDefault("activeRecipe", -1);
		_lastRecipe = membersAndValues.GetOrDefault("lastRecipe", -1);
		_waitSeconds = membersAndValues.GetOrDefault("waitSeconds", 0f);
		_doneAt = Time.time + membersAndValues.GetOrDefault("waitLeft", 0f) - (SVTime.CurrentUnix() - membersAndValues.GetOrDefault("savedAt", 0L));
		numTimesHarvested = membersAndValues.GetOrDefault("harvests", 0);
		_restored = true;
	}
}
