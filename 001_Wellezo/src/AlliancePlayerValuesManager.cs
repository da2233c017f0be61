/*
 * Runs a static state machine that decides when to push the current alliance's median member
 * buckets to the server. After startup waits for all entities to load, StateCalculate checks in
 * turn the matchmaking data-collection flag, server time, and alliance membership, and routes to a
 * waiting state or to StateCheckLastUpdate. Each waiting state subscribes to its events in
 * DoEntering, removes them in DoExiting, and triggers EnterCalculateState to run the checks again.
 * StateCheckLastUpdate and StateUpdateAlliancePlayerValues compare the alliance's last update time
 * with the configured frequency, send new medians when due, and settle in StateIdle.
 * InitializeStateMachine must run before TryTransitionToState, because _stateMachine is null until
 * then.
 */
using com.wellezo.tungsten.thialfi.Architecture;
using Legacy.Wellezo.Dravalin.Foundation;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using Legacy.Wellezo.Dravalin.GuildsV2;
using Legacy.Wellezo.Dravalin.Serialization;
using Solid;
using Solid.State;
using System;

public class AlliancePlayerValuesManager
{
	/// <summary>
	/// Returns "Undefined" before initialization or when there is no current state. Otherwise it
	/// returns the state's type name with every "State" removed, so StateCheckLastUpdate gives
	/// "CheckLastUpdate".
	/// </summary>
	public static string GetStateName()
	{
		if (_stateMachine == null || _stateMachine.CurrentState == null)
		{
			return "Undefined";
		}
		return _stateMachine.CurrentState.GetType().Name.Replace("State", string.Empty);
	}

	/// <summary>
	/// Each state accepts only the transitions declared here. No transition leads back to
	/// StateStartup, so it is entered once per Start, and every waiting state (NotInExperiment,
	/// NotInCoOp, Offline, Idle) returns only through EnterCalculateState.
	/// </summary>
	public static void InitializeStateMachine()
	{
		_stateMachine = new SolidMachine<AlliancePlayerValuesManager.StateTransitions>();
		_stateMachine.State<AlliancePlayerValuesManager.StateStartup>().IsInitialState().On(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState).GoesTo<AlliancePlayerValuesManager.StateCalculate>();
		_stateMachine.State<AlliancePlayerValuesManager.StateCalculate>().On(AlliancePlayerValuesManager.StateTransitions.EnterNotInExperiment).GoesTo<AlliancePlayerValuesManager.StateNotInExperiment>().On(AlliancePlayerValuesManager.StateTransitions.EnterNotInCoOpState).GoesTo<AlliancePlayerValuesManager.StateNotInCoOp>().On(AlliancePlayerValuesManager.StateTransitions.EnterStateOffline).GoesTo<AlliancePlayerValuesManager.StateOffline>().On(AlliancePlayerValuesManager.StateTransitions.EnterCheckLastUpdate).GoesTo<AlliancePlayerValuesManager.StateCheckLastUpdate>();
		_stateMachine.State<AlliancePlayerValuesManager.StateNotInExperiment>().On(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState).GoesTo<AlliancePlayerValuesManager.StateCalculate>();
		_stateMachine.State<AlliancePlayerValuesManager.StateNotInCoOp>().On(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState).GoesTo<AlliancePlayerValuesManager.StateCalculate>();
		_stateMachine.State<AlliancePlayerValuesManager.StateOffline>().On(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState).GoesTo<AlliancePlayerValuesManager.StateCalculate>();
		_stateMachine.State<AlliancePlayerValuesManager.StateCheckLastUpdate>().On(AlliancePlayerValuesManager.StateTransitions.EnterIdle).GoesTo<AlliancePlayerValuesManager.StateIdle>().On(AlliancePlayerValuesManager.StateTransitions.EnterUpdateAlliancePlayerValues).GoesTo<AlliancePlayerValuesManager.StateUpdateAlliancePlayerValues>();
		_stateMachine.State<AlliancePlayerValuesManager.StateUpdateAlliancePlayerValues>().On(AlliancePlayerValuesManager.StateTransitions.EnterIdle).GoesTo<AlliancePlayerValuesManager.StateIdle>();
		_stateMachine.State<AlliancePlayerValuesManager.StateIdle>().On(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState).GoesTo<AlliancePlayerValuesManager.StateCalculate>();
		_stateMachine.Transitioned += OnStateMachineTransitioned;
		_stateMachine.Start();
	}

	private static void OnStateMachineTransitioned(object sender, TransitionedEventArgs eventArgs)
	{
	}

	public static void TryTransitionToState(AlliancePlayerValuesManager.StateTransitions stateTransition)
	{
		_stateMachine.Trigger(stateTransition);
	}

	/// <summary>
	/// Does nothing when the machine was never created. Otherwise it stops the machine and detaches
	/// the transition handler.
	/// </summary>
	public static void CleanupStateMachine()
	{
		if (_stateMachine != null)
		{
			_stateMachine.Stop();
			_stateMachine.Transitioned -= OnStateMachineTransitioned;
		}
	}

	private static SolidMachine<AlliancePlayerValuesManager.StateTransitions> _stateMachine = null;

	public enum StateTransitions
	{
		EnterStartup,
		EnterIdle,
		EnterCheckLastUpdate,
		EnterUpdateAlliancePlayerValues,
		EnterNotInExperiment,
		EnterCalculateState,
		EnterNotInCoOpState,
		EnterStateOffline
	}

	/// <summary>
	/// Subscribes before checking so both cases are covered: if loading already finished, the
	/// direct call advances at once, and otherwise the load-complete event advances later.
	/// </summary>
	public class StateStartup : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		protected override void DoEntering()
		{
			SVEntityChunkManager.LoadAddedEntitiesComplete += CheckForCompletion;
			CheckForCompletion();
		}

		protected override void DoExiting()
		{
			// Runs each time startup is left, which happens once per machine start, so one session
			// is counted per start.
			if (EngagementTracker.Instance != null)
			{
				EngagementTracker.Instance.SessionsPerWeek.Increment(1.0);
			}
			SVEntityChunkManager.LoadAddedEntitiesComplete -= CheckForCompletion;
		}

		private void CheckForCompletion()
		{
			if (SVEntityChunkManager.AllEntitiesLoaded)
			{
				_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState);
			}
		}
	}

	public class StateCalculate : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		protected override void DoEntering()
		{
			CalculateState();
		}

		protected override void DoExiting()
		{
		}

		/// <summary>
		/// The order of checks matters. The experiment flag comes first, then server time (-1
		/// routes to StateOffline), and only then the co-op flag and membership, so the co-op flag
		/// is only recorded while the flag is on and the server time is known.
		/// </summary>
		private void CalculateState()
		{
			if (!MatchmakingManager.IsMatchmakingDataCollectionOn())
			{
				AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterNotInExperiment);
				return;
			}
			if (NetStatus.ServerTime == -1L)
			{
				_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterStateOffline);
				return;
			}
			// Records whether the player has an alliance only while the stored value is still
			// DEFAULT, so later passes leave an already recorded value untouched.
			if (MatchmakingManager.getInCoOpWhenMatchmakingRampedState() == ProtoUser.MMRAMPED.DEFAULT)
			{
				MatchmakingManager.setInCoOpWhenMatchmakingRampedState(AllianceManager.CurrentAlliance != null);
			}
			if (AllianceManager.CurrentAlliance == null)
			{
				_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterNotInCoOpState);
				return;
			}
			_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterCheckLastUpdate);
		}
	}

	/// <summary>
	/// Stays put when new overrides arrive but data collection is still off. Only a change that
	/// turns it on leads back to StateCalculate.
	/// </summary>
	public class StateNotInExperiment : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		protected override void DoEntering()
		{
			SVExperimentManagerBase.OnNewExperimentOverrides += OnNewExperimentOverrides;
		}

		protected override void DoExiting()
		{
			SVExperimentManagerBase.OnNewExperimentOverrides -= OnNewExperimentOverrides;
		}

		private void OnNewExperimentOverrides()
		{
			if (MatchmakingManager.IsMatchmakingDataCollectionOn())
			{
				_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState);
			}
		}
	}

	public class StateNotInCoOp : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		protected override void DoEntering()
		{
			AllianceManager.AllianceJoin += OnAllianceJoin;
			AllianceManager.AllianceInitialized += OnAllianceInitialized;
		}

		protected override void DoExiting()
		{
			AllianceManager.AllianceJoin -= OnAllianceJoin;
			AllianceManager.AllianceInitialized -= OnAllianceInitialized;
		}

		private void OnAllianceInitialized()
		{
			_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState);
		}

		/// <summary>
		/// The alliance id and owner flag are ignored. Joining simply reruns the checks, the same
		/// as alliance initialization.
		/// </summary>
		private void OnAllianceJoin(string allianceId, bool isOwner)
		{
			OnAllianceInitialized();
		}
	}

	public class StateOffline : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		protected override void DoEntering()
		{
			NetStatus.ConnectionUpdated += OnConnectionChange;
		}

		protected override void DoExiting()
		{
			NetStatus.ConnectionUpdated -= OnConnectionChange;
		}

		/// <summary>
		/// Connection updates that still report offline are ignored. If StateCalculate then still
		/// reads a server time of -1, it routes back here.
		/// </summary>
		private void OnConnectionChange()
		{
			if (NetStatus.IsOnline())
			{
				_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState);
			}
		}
	}

	public class StateCheckLastUpdate : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		/// <summary>
		/// An update is due when the alliance has never been updated (lastPlayerValueUpdate is 0)
		/// or when last update plus frequency is at or before server time. With last 1000 and
		/// frequency 3600, a server time of 4600 is due and 4599 goes to Idle.
		/// </summary>
		protected override void DoEntering()
		{
			var matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (AllianceManager.CurrentAlliance == null || matchmakingSettings == null || NetStatus.ServerTime == -1L)
			{
				AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterIdle);
				return;
			}
			if (AllianceManager.CurrentAlliance.lastPlayerValueUpdate == 0L || AllianceManager.CurrentAlliance.lastPlayerValueUpdate + matchmakingSettings.alliancePlayerValuesUpdateFrequency <= NetStatus.ServerTime)
			{
				AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterUpdateAlliancePlayerValues);
				return;
			}
			AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterIdle);
		}

		protected override void DoExiting()
		{
		}
	}

	/// <summary>
	/// Waits only for an alliance quit, new experiment overrides, or a connection event. Each of
	/// them reruns StateCalculate, and nothing here reacts to the update frequency running out.
	/// </summary>
	public class StateIdle : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		protected override void DoEntering()
		{
			AllianceManager.AllianceQuit += OnAllianceQuit;
			SVExperimentManagerBase.OnNewExperimentOverrides += OnStateChangingEvent;
			NetStatus.ConnectionEvent += OnConnectionChanged;
		}

		protected override void DoExiting()
		{
			AllianceManager.AllianceQuit -= OnAllianceQuit;
			SVExperimentManagerBase.OnNewExperimentOverrides -= OnStateChangingEvent;
			NetStatus.ConnectionEvent -= OnConnectionChanged;
		}

		private void OnAllianceQuit(string allianceID)
		{
			OnStateChangingEvent();
		}

		private void OnConnectionChanged(bool connected)
		{
			OnStateChangingEvent();
		}

		private void OnStateChangingEvent()
		{
			_context.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterCalculateState);
		}
	}

	public class StateUpdateAlliancePlayerValues : CommonStateBase<SolidMachine<AlliancePlayerValuesManager.StateTransitions>>
	{
		/// <summary>
		/// Repeats the due check from StateCheckLastUpdate and also needs a non-null member list
		/// before computing medians. If any of these checks fail, it goes straight to Idle.
		/// </summary>
		protected override void DoEntering()
		{
			var matchmakingSettings = MatchmakingManager.GetMatchmakingSettings();
			if (AllianceManager.CurrentAlliance == null || AllianceManager.CurrentAlliance.Members == null || matchmakingSettings == null)
			{
				AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterIdle);
				return;
			}
			if (AllianceManager.CurrentAlliance.lastPlayerValueUpdate == 0L || AllianceManager.CurrentAlliance.lastPlayerValueUpdate + matchmakingSettings.alliancePlayerValuesUpdateFrequency <= NetStatus.ServerTime)
			{
				int madBucket = AllianceManager.CurrentAlliance.MedianMemberMADBucket();
				int loginBucket = AllianceManager.CurrentAlliance.MedianMemberLoginBucket();
				int levelBucket = AllianceManager.CurrentAlliance.MedianMemberLevelBucket();
				// The machine stays in this state until the server callback runs. The callback
				// moves to Idle without looking at args, so success and failure end the same way.
				AllianceManager.UpdateAllianceMedianPlayerValueBuckets(madBucket, loginBucket, levelBucket, delegate(CallbackArgs<GuildDataModel> args)
				{
					AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterIdle);
				});
				return;
			}
			AlliancePlayerValuesManager._stateMachine.Trigger(AlliancePlayerValuesManager.StateTransitions.EnterIdle);
		}

		protected override void DoExiting()
		{
		}
	}
}
