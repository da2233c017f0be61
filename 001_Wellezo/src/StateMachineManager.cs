using System;
using System.Collections.Generic;
using UnityEngine;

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

    /// <summary>
    /// Whether the feature is about to close, so that no player should start it now; none is by
    /// default.
    /// </summary>
    public virtual bool IsEventExpiring()
    {
        return false;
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
