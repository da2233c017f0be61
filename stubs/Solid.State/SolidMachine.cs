// Stand-in for the Solid.State state machine library, which no registry serves; written from the
// game's calls. A machine holds one instance of each configured state, enters the initial state on
// Start, and on a trigger that the current state permits exits it, enters the target and raises
// Transitioned. A trigger fired while a transition runs is handled after it; a trigger the current
// state does not permit is ignored. States enter with the machine's context, which is the machine itself
// when none was given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solid.State
{
	public interface ISolidState
	{
		void Entering(object context);
		void EnteringFromStorage(object context);
		void Exiting(object context);
	}

	public class TransitionedEventArgs : EventArgs
	{
		public TransitionedEventArgs(Type sourceState, Type targetState, object trigger)
		{
			SourceState = sourceState;
			TargetState = targetState;
			Trigger = trigger;
		}

		public Type SourceState { get; private set; }
		public Type TargetState { get; private set; }
		public object Trigger { get; private set; }
	}

	public class SolidMachine<TTrigger>
	{
		readonly Dictionary<Type, StateConfiguration> _states = new Dictionary<Type, StateConfiguration>();
		readonly Queue<TTrigger> _pending = new Queue<TTrigger>();
		StateConfiguration _initial;
		StateConfiguration _current;
		bool _transitioning;

		/// <summary>A machine with no context of its own: its states get the machine itself as their context.</summary>
		public SolidMachine() { Context = this; }

		public SolidMachine(object context) { Context = context; }

		public object Context { get; set; }

		public bool IsStarted { get; private set; }

		public ISolidState CurrentState { get { return _current == null ? null : _current.Instance; } }

		public event EventHandler<TransitionedEventArgs> Transitioned;

		public StateConfiguration State<TState>() where TState : ISolidState
		{
			StateConfiguration state;
			if (!_states.TryGetValue(typeof(TState), out state))
			{
				_states[typeof(TState)] = state = new StateConfiguration(this, typeof(TState));
				if (_initial == null) _initial = state;
			}
			return state;
		}

		/// <summary>Enters the initial state: the one marked IsInitialState, else the first configured.</summary>
		public void Start()
		{
			if (IsStarted || _initial == null) return;
			IsStarted = true;
			_current = _initial;
			_current.Instance.Entering(Context);
		}

		public void Stop()
		{
			if (!IsStarted) return;
			IsStarted = false;
			_current?.Instance.Exiting(Context);
			_current = null;
			_pending.Clear();
		}

		/// <summary>Resumes in the configured state of that type name, entering it as restored.</summary>
		public void SetStateFromStorage(string stateName)
		{
			StateConfiguration state = _states.Values.FirstOrDefault(s => s.StateType.Name == stateName || s.StateType.FullName == stateName);
			if (state == null) throw new ArgumentException("No state named " + stateName);
			IsStarted = true;
			_current = state;
			_current.Instance.EnteringFromStorage(Context);
		}

		public void Trigger(TTrigger trigger)
		{
			_pending.Enqueue(trigger);
			if (_transitioning) return;
			_transitioning = true;
			try
			{
				while (_pending.Count > 0) Fire(_pending.Dequeue());
			}
			finally
			{
				_transitioning = false;
			}
		}

		void Fire(TTrigger trigger)
		{
			Type target;
			if (_current == null || !_current.Transitions.TryGetValue(trigger, out target)) return;
			StateConfiguration source = _current;
			source.Instance.Exiting(Context);
			_current = _states[target];
			_current.Instance.Entering(Context);
			Transitioned?.Invoke(this, new TransitionedEventArgs(source.StateType, target, trigger));
		}

		public class StateConfiguration
		{
			readonly SolidMachine<TTrigger> _machine;
			ISolidState _instance;

			internal StateConfiguration(SolidMachine<TTrigger> machine, Type stateType)
			{
				_machine = machine;
				StateType = stateType;
			}

			internal Type StateType { get; private set; }
			internal readonly Dictionary<TTrigger, Type> Transitions = new Dictionary<TTrigger, Type>();

			internal ISolidState Instance
			{
				get { return _instance ?? (_instance = (ISolidState)Activator.CreateInstance(StateType, true)); }
			}

			public StateConfiguration IsInitialState()
			{
				_machine._initial = this;
				return this;
			}

			public TriggerConfiguration On(TTrigger trigger) { return new TriggerConfiguration(this, trigger); }

			public class TriggerConfiguration
			{
				readonly StateConfiguration _state;
				readonly TTrigger _trigger;

				internal TriggerConfiguration(StateConfiguration state, TTrigger trigger)
				{
					_state = state;
					_trigger = trigger;
				}

				public StateConfiguration GoesTo<TTarget>() where TTarget : ISolidState
				{
					_state._machine.State<TTarget>();
					_state.Transitions[_trigger] = typeof(TTarget);
					return _state;
				}
			}
		}
	}
}
