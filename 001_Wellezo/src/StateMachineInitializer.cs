/*
 * On Awake, this component registers state-machine query functions with ProtoExpression. It then
 * builds one StateMachineManager for each proto data entry of five event types. Each manager is
 * added as a component on this GameObject and stored in AllMachines under the entry's key. Once
 * every type is initialized, it starts each machine, sets AreStateMachinesStarted and raises
 * OnStateMachinesStarted. The static functions let expressions ask StateMachineManager about a
 * machine by its context id string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachineInitializer : MonoBehaviour
{
	public static StateMachineInitializer Instance;

	public StateMachineInitializer()
	{
		// Only the exact class claims Instance, so subclasses leave it alone. Each construction
		// overwrites it, so the last one constructed wins.
		if ((base.GetType() == typeof(StateMachineInitializer)))
		{
			Instance = this;
		}

		// The dictionary is created here so that it already exists when Awake fills it.
		this.AllMachines = new System.Collections.Generic.Dictionary<string, StateMachineManager>();
	}

	public static bool AreStateMachinesStarted
	{
		get;
		private set;
	}

	public static event System.Action OnStateMachinesStarted;

	public System.Collections.Generic.Dictionary<string, StateMachineManager> AllMachines
	{
		get;
		private set;
	}

	public void Awake()
	{
		StateMachineInitializer.ProtoExpressionInit();
		this.PopulateAllStateMachines();
	}

	public void OnDestroy()
	{
	}

	/// <summary>
	/// Every type is initialized before StartStateMachines runs, so starting happens over the
	/// complete set.
	/// </summary>
	protected void PopulateAllStateMachines()
	{
		this.InitializeMachine<ProtoConnect4EventV2, Connect4EventV2Manager>();
		this.InitializeMachine<ProtoCraftingEventV2, CraftingEventV2Manager>();
		this.InitializeMachine<ProtoCoopEventV2, CoopEventV2Manager>();
		this.InitializeMachine<ProtoLeaderboardEventV2, LeaderboardEventV2Manager>();
		this.InitializeMachine<ProtoWeeklyChallengeEventV2, WeeklyChallengeEventV2Manager>();
		this.StartStateMachines();
	}

	/// <summary>
	/// All five types share one dictionary, so a key that repeats across types makes Dictionary.Add
	/// throw ArgumentException. Each manager is registered before its Initialize call.
	/// </summary>
	private void InitializeMachine<ProtoDataType, ManagerType>() where ProtoDataType : ProtoData where ManagerType : StateMachineManager
	{
		System.Collections.Generic.Dictionary<string, ProtoDataType> dataByType = SVProtoDatabase.GetDataByType<ProtoDataType>(true);
		foreach (KeyValuePair<string, ProtoDataType> current in dataByType)
		{
			StateMachineManager stateMachineManager = (StateMachineManager)base.gameObject.AddComponent<ManagerType>();
			// A failed AddComponent skips the entry without registering it.
			if ((stateMachineManager == null))
			{
				continue;
			}
			this.AllMachines.Add(current.Key, stateMachineManager);
			stateMachineManager.Initialize((ProtoData)current.Value);
		}
	}

	private void StartStateMachines()
	{
		if ((this.AllMachines == null))
		{
			return;
		}
		foreach (KeyValuePair<string, StateMachineManager> current in this.AllMachines)
		{
			if ((current.Value != null))
			{
				current.Value.StartStateMachine();
			}
		}
		// The flag is set and the event raised even when there are no machines. Listeners that
		// subscribe later should read AreStateMachinesStarted instead.
		StateMachineInitializer.AreStateMachinesStarted = true;
		// This avoids a NullReferenceException when nobody has subscribed.
		if ((StateMachineInitializer.OnStateMachinesStarted != null))
		{
			StateMachineInitializer.OnStateMachinesStarted();
		}
	}

	/// <summary>
	/// Each wrapper checks the argument count under its registered name, then casts args[0] to
	/// string. A non-string argument throws InvalidCastException, while null passes through as
	/// null.
	/// </summary>
	public static object isActiveForMe(ProtoExpressionEvalContext evalContext, object[] args)
	{
        ProtoExpression.CheckArgCount("isStateMachineActiveForMe", args, new string[]
        {
            "'ContextId_01'"
        });
        return StateMachineManager.IsActiveForMe((string)args[0]);
	}

	public static object isActiveForAll(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("isStateMachineActiveForAll", args, new string[]
		{
			"'ContextId_01'"
		});
        return StateMachineManager.IsActiveForAll((string)args[0]);
	}

	public static object isEligibleForAll(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("isStateMachineEligibleForAll", args, new string[]
		{
			"'ContextId_01'"
		});
        return StateMachineManager.IsEligibleForAll((string)args[0]);
	}

	public static object isEligibleForMe(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("isStateMachineEligibleForMe", args, new string[]
		{
			"'ContextId_01'"
		});
        return StateMachineManager.IsEligibleForMe((string)args[0]);
	}

	public static object isFeatureEnabled(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("isStateMachineFeatureEnabled", args, new string[]
		{
			"'ContextId_01'"
		});
        return StateMachineManager.IsFeatureEnabled((string)args[0]);
	}

	public static string getStateName(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("getStateMachineStateName", args, new string[]
		{
			"ContextId_01"
		});
        return StateMachineManager.GetStateName((string)args[0]);
	}

	/// <summary>
	/// Awake also calls this directly, before building any machines.
	/// </summary>
	[ProtoExpressionMethodTableSetup]
	private static void ProtoExpressionInit()
	{
        ProtoExpression.RegisterFunction("getStateMachineStateName", "'ContextId_01'", new ProtoExpressionFunction(StateMachineInitializer.getStateName));
        ProtoExpression.RegisterFunction("isStateMachineActiveForMe", "'ContextId_01'", new ProtoExpressionFunction(StateMachineInitializer.isActiveForMe));
        ProtoExpression.RegisterFunction("isStateMachineActiveForAll", "'ContextId_01'", new ProtoExpressionFunction(StateMachineInitializer.isActiveForAll));
        ProtoExpression.RegisterFunction("isStateMachineEligibleForAll", "'ContextId_01'", new ProtoExpressionFunction(StateMachineInitializer.isEligibleForAll));
        ProtoExpression.RegisterFunction("isStateMachineEligibleForMe", "'ContextId_01'", new ProtoExpressionFunction(StateMachineInitializer.isEligibleForMe));
        ProtoExpression.RegisterFunction("isStateMachineFeatureEnabled", "'ContextId_01'", new ProtoExpressionFunction(StateMachineInitializer.isFeatureEnabled));
	}
}
