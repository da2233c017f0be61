using System;
using System.Collections.Generic;
using Solid.State;
using UnityEngine;

/// <summary>
/// State machine state base for boardwalk cruise ship
/// </summary>
public abstract class CruiseShipStateBase : StateMachineStateBase, ISolidState
{
    /// <summary>
    /// Typed view of the context's Machine; null when the context is missing or its machine is not
    /// a SolidMachine of CruiseShipTrigger, which isContextValid then reports.
    /// </summary>
    protected SolidMachine<CruiseShipTrigger> _machine;
    protected CruiseShipContext _context;
    protected CruiseShipManager _manager;
    /// <summary>
    /// Set only once startup has really run; Exiting uses it so DoExiting never runs for a state
    /// whose startup was deferred.
    /// </summary>
    protected bool _isInitialized;

    /// <summary>
    /// False when the manager or its DAO is missing or not yet initialized, or when the fast
    /// connectivity check fails; every check must pass before a state may change.
    /// </summary>
    protected bool CanDoStateChanges
    {
        get
        {
            // Return false if critical objects aren't in place
            if (_manager == null || _manager.MyCruiseShipDAO == null || !_manager.MyCruiseShipDAO.Initialized)
            {
                return false;
            }

            if (!SocialManager.FastConnectivityCheck())
            {
                return false;
            }

            return true;
        }
    }

    protected virtual void DoEnteringFromStorage()
    {
        Log("Enter from Storage");
    }

    protected virtual void DoEntering()
    {
        Log("Enter from transition");
    }

    /// <summary>
    /// Clears the manager reference; Exiting sets it again from CruiseShipManager.Instance on the
    /// next call, so overrides that still need it should use it before calling this base.
    /// </summary>
    protected virtual void DoExiting()
    {
        _manager = null;
    }

    /// <summary>
    /// Both the context and the typed machine must be present; the action name only labels the
    /// error log.
    /// </summary>
    protected bool isContextValid(string action)
    {
        if (_context == null)
        {
            Error("Context not set for " + action);
            return false;
        }

        if (_machine == null)
        {
            Error("State Machine not set for " + action);
            return false;
        }

        return true;
    }

    #region Solid implementation

    public void EnteringFromStorage(object context)
    {
        // The context, machine and manager are read again on each Solid callback because the state
        // object does not keep them between calls.
        _context = context as CruiseShipContext;
        _machine = _context != null ? _context.Machine as SolidMachine<CruiseShipTrigger> : null;
        _manager = CruiseShipManager.Instance;

        if (!isContextValid("EnteringFromStorage"))
        {
            return;
        }

        // if the dta has not been loaded yet, defer the startup of the state machine
        if (CruiseShipManager.IsServiceOff())
        {
            // Each deferred entry adds one handler; CheckAndReenter removes one per call, so
            // entries should not repeat without a matching event.
            SVExperimentManagerBase.OnNewExperimentOverrides += CheckAndReenter;
            return;
        }

        _isInitialized = true;

        DoEnteringFromStorage();
    }

    public void Entering(object context)
    {
        _context = context as CruiseShipContext;
        _machine = _context != null ? _context.Machine as SolidMachine<CruiseShipTrigger> : null;
        _manager = CruiseShipManager.Instance;

        if (!isContextValid("Entering"))
        {
            return;
        }

        // if the dta has not been loaded yet, defer the startup of the state machine
        if (CruiseShipManager.IsServiceOff())
        {
            SVExperimentManagerBase.OnNewExperimentOverrides += CheckAndReenter;
            return;
        }

        _isInitialized = true;

        DoEntering();
    }

    /// <summary>
    /// Deferred startup always resumes through DoEntering, even when the state was first entered
    /// from storage, so DoEnteringFromStorage never runs on this path.
    /// </summary>
    private void CheckAndReenter()
    {
        // Removed first so the handler runs once per event; it is added back only if the service
        // is still off.
        SVExperimentManagerBase.OnNewExperimentOverrides -= CheckAndReenter;
        if (CruiseShipManager.IsServiceOff())
        {
            SVExperimentManagerBase.OnNewExperimentOverrides += CheckAndReenter;
            return;
        }

        // Guards against a second DoEntering if another path already initialized the state.
        if (!_isInitialized)
        {
            _isInitialized = true;
            DoEntering();
        }
    }

    public void Exiting(object context)
    {
        _context = context as CruiseShipContext;
        _machine = _context != null ? _context.Machine as SolidMachine<CruiseShipTrigger> : null;
        _manager = CruiseShipManager.Instance;

        if (!isContextValid("Exiting"))
        {
            return;
        }

        // A state that never finished entering has nothing to tear down, so DoExiting is skipped.
        if (_isInitialized)
        {
            DoExiting();
        }
    }

    #endregion

    /// <summary>
    /// Precondition: _machine is set, as after a valid Entering. A disabled feature sends Reset and
    /// returns false so the caller stops its own work.
    /// </summary>
    protected bool CheckEnabledOrTriggerReset()
    {
        if (!CruiseShipManager.IsFeatureEnabled())
        {
            _machine.Trigger(CruiseShipTrigger.Reset);
            return false;
        }

        return true;
    }

    protected void Error(string format, params object[] args)
    {
        // The state's type name is put in front so that log lines show which state wrote them;
        // args fill the placeholders in format.
        CruiseShipManager.Error(string.Format("State Machine: {0}: {1}", GetType().Name, format), args);
    }

    protected void Log(string format, params object[] args)
    {
        CruiseShipManager.Log(string.Format("State Machine: {0}: {1}", GetType().Name, format), args);
    }
}

public abstract class StateMachineContextBase : IStateMachineContext
{
    #region IStateMachineContext
    #region Properties

    public object Machine { get; set; }

    public string ID { get; set; }

    public StateMachineManager Manager { get; set; }

    public ProtoData Data { get; set; }

    #endregion

    #region Public Functions

    /// <summary>
    /// Returns true if the feature is enabled.
    /// </summary>
    public abstract bool IsFeatureEnabled();

    public virtual string Dialog
    {
        get
        {
            return string.Empty;
        }
    }

    #endregion //IStateMachineContext Public Functions

    #region StateContextBase Virtual Functions

    /// <summary>
    /// Returns the context as a blob for save data
    /// </summary>
    public abstract BlobSaveDictionary GetBlobDataToSave();

    /// <summary>
    /// Restore the context from the save dictionary
    /// </summary>
    public abstract void RestoreFromBlobData(Dictionary<string, object> savedData);

    #endregion //StateContext Virtual Functions

    #region Virtual functions

    /// <summary>
    /// The name of the stats genus entry this context needs for stats in the database
    /// </summary>
    public virtual string GetStatsGenus()
    {
        // By default the stats genus is the context ID, which Initialize copies from the proto
        // data id.
        return ID;
    }
    #endregion
    #endregion //IStateMachineContext
}
public abstract class StateMachineManager : MonoBehaviour, IUserBlobCallbacks2
{
    #region Variables

    #region Events

    public static event Action<IStateMachineContext, StateMachineStateBase> OnStateMachineTransition;
    public void RaiseStateMachineTransition(IStateMachineContext context, StateMachineStateBase newState)
    { if (OnStateMachineTransition != null) { OnStateMachineTransition(context, newState); } }

    public static event Action<IStateMachineContext, StateMachineStateBase> OnStateMachineSessionStart;
    public void RaiseStateMachineSessionStart(IStateMachineContext context, StateMachineStateBase newState)
    { if (OnStateMachineSessionStart != null) { OnStateMachineSessionStart(context, newState); } }

    #endregion //Events

    #endregion //Variables

    #region StateMachineManager Overridable Functions
    public abstract IStateMachineContext Context { get; protected set; }
    /// <summary>
    /// Unity's awake
    /// </summary>
    public abstract void Awake();

    public abstract void StartStateMachine();

    public abstract BlobSaveDictionary GetBlobDataToSave();

    public abstract void RestoreFromBlobData(Dictionary<string, object> membersAndValues);

    #endregion //StateMachineManager Virtual Functions

    #region Public Functions

    public virtual StateMachineStateBase GetState()
    {
        return null;
    }

    public virtual string GetStateName()
    {
        return "UNDEFINED_STATE";
    }

    #endregion

    #region IUserBlobCallbacks

    /// <summary>
    /// Empty while there is no context, so the blob system never gets a null id.
    /// </summary>
    public string UniqueIdentifier
    {
        get
        {
            if (Context == null)
            {
                return string.Empty;
            }
            else
            {
                return Context.ID;
            }
        }
    }

    #endregion

    #region MonoBehaviour Workers

    /// <summary>
    /// Returns whether or not the current state is "active"
    /// </summary>
    public virtual bool IsActiveForMe()
    {
        // A machine with no current state counts as inactive.
        return GetState() == null ? false : GetState().IsActiveForMeState;
    }

    public virtual bool IsActiveForAll()
    {
        return GetState() == null ? false : GetState().IsActiveForAllState;
    }

    /// <summary>
    /// Eligibility is true by default; subclasses narrow it.
    /// </summary>
    public virtual bool IsEligibleForAll()
    {
        return true;
    }

    public virtual bool IsEligibleForMe()
    {
        return true;
    }

    public bool IsFeatureEnabled()
    {
        return Context == null ? false : Context.IsFeatureEnabled();
    }

    /// <summary>
    /// Binds the context to its proto entry and this manager; a subclass must create Context before
    /// this call, or the binding is skipped.
    /// </summary>
    public virtual void Initialize(ProtoData protoData)
    {
        if (Context == null)
        {
            return;
        }

        Context.ID = protoData.id;
        Context.Manager = this;
        Context.Data = protoData;
    }

    /// <summary>
    /// Performs an update if the state can be updated.
    /// </summary>
    public virtual void Update()
    {
        // Only states that implement IStateMachineStateUpdate get a frame update; other states are
        // left alone.
        IStateMachineStateUpdate updateState = GetState() as IStateMachineStateUpdate;
        if (updateState != null)
        {
            updateState.Update();
        }
    }

    protected void ThrowInvalidTriggerError(System.Type state, string trigger)
    {

    }

    #endregion

    #region Static Functions

    /// <summary>
    /// Returns the state machine instance based off of contextId.
    /// </summary>
    public static T GetManager<T>(string contextId) where T : StateMachineManager
    {
        if (StateMachineInitializer.Instance == null)
        {
            return null;
        }

        Dictionary<string, StateMachineManager> managers = StateMachineInitializer.Instance.AllMachines;
        if (managers == null || contextId == null)
        {
            return null;
        }
        return managers.ContainsKey(contextId) ? managers[contextId] as T : null;
    }
    public static StateMachineManager GetManager(string contextId)
    {
        return GetManager<StateMachineManager>(contextId);
    }

    /// <summary>
    /// Returns the context for the state machine.
    /// </summary>
    public static IStateMachineContext GetContext(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? null : manager.Context;
    }

    /// <summary>
    /// Returns the current machine state for the manager.
    /// </summary>
    public static StateMachineStateBase GetState(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? null : manager.GetState();
    }

    /// <summary>
    /// Returns whether or not the state machine is active for everyone.
    /// </summary>
    public static bool IsActiveForAll(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? false : manager.IsActiveForAll();
    }

    /// <summary>
    /// Returns whether or not the state machine is active for the current player.
    /// </summary>
    public static bool IsActiveForMe(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? false : manager.IsActiveForMe();
    }

    /// <summary>
    /// Returns whether or not ANY player could be in a session.
    /// </summary>
    public static bool IsEligibleForAll(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? false : manager.IsEligibleForAll();
    }

    /// <summary>
    /// Returns whether or not the current player is eligible for the state machine.
    /// </summary>
    public static bool IsEligibleForMe(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? false : manager.IsEligibleForMe();
    }

    public static string GetStateName(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        // Matches the instance default so callers see one placeholder name for every unknown or
        // undefined state.
        return manager == null ? "UNDEFINED_STATE" : manager.GetStateName();
    }

    /// <summary>
    /// Gets the stats genus from the context.
    /// </summary>
    public static string GetStatsGenus(string contextId)
    {
        string statsGenus = string.Empty;
        StateMachineContextBase context = GetContext(contextId) as StateMachineContextBase;
        if (context != null)
        {
            statsGenus = context.GetStatsGenus();
        }

        return statsGenus;
    }

    /// <summary>
    /// Returns whether or not the feature is enabled for the context.
    /// </summary>
    public static bool IsFeatureEnabled(string contextId)
    {
        StateMachineManager manager = GetManager(contextId);
        return manager == null ? false : manager.IsFeatureEnabled();
    }

    #endregion //Static
}
