/*
 * Base class for the cruise ship's states. It turns the Solid entering and exiting callbacks into
 * guarded hooks that subclasses override. Each callback first captures the context, the context's
 * machine and the manager singleton, and stops with a logged error if the context or machine is
 * missing. While the cruise ship service is off, entry is put off by subscribing to the
 * experiment-overrides event, and each raise of that event retries. _isInitialized pairs one entry
 * hook with at most one exit hook.
 */
using System;
using System.Collections.Generic;
using Solid.State;
using UnityEngine;

/// <summary>
/// State machine state base for boardwalk cruise ship
/// </summary>
public abstract class CruiseShipStateBase : StateMachineStateBase, ISolidState
{
    protected SolidMachine<CruiseShipTrigger> _machine;
    protected CruiseShipContext _context;
    protected CruiseShipManager _manager;
    protected bool _isInitialized;

    /// <summary>
    /// True only when the manager exists and its DAO exists and is initialized, and the
    /// connectivity check passes. The short-circuit order means a null manager is never
    /// dereferenced.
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

            // The connectivity check runs only after the local objects are confirmed present.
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

    protected virtual void DoExiting()
    {
        // Exiting assigns _manager just before calling this, so the reference is cleared again
        // after every completed exit.
        _manager = null;
    }

    /// <summary>
    /// The context is checked first, so a null context reports that problem even though the machine
    /// is then null too.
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
        _context = context as CruiseShipContext;
        // This is null when the context is null or its Machine is not a
        // SolidMachine<CruiseShipTrigger>; isContextValid reports either case.
        _machine = _context != null ? _context.Machine as SolidMachine<CruiseShipTrigger> : null;
        _manager = CruiseShipManager.Instance;

        if (!isContextValid("EnteringFromStorage"))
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
    /// Unsubscribes first so that one raise of the event is handled once, then re-subscribes if the
    /// service is still off. A deferred entry resumes through DoEntering, even when it began from
    /// storage. The _isInitialized guard stops a second run after entry has completed.
    /// </summary>
    private void CheckAndReenter()
    {
        SVExperimentManagerBase.OnNewExperimentOverrides -= CheckAndReenter;
        if (CruiseShipManager.IsServiceOff())
        {
            SVExperimentManagerBase.OnNewExperimentOverrides += CheckAndReenter;
            return;
        }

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

        // This runs before the validity check, so a pending deferred entry is cancelled even when
        // the context is invalid.
        SVExperimentManagerBase.OnNewExperimentOverrides -= CheckAndReenter;

        if (!isContextValid("Exiting"))
        {
            return;
        }

        // A state that exits while its entry is still deferred skips DoExiting.
        if (_isInitialized)
        {
            _isInitialized = false;
            DoExiting();
        }
    }

    #endregion

    /// <summary>
    /// This needs _machine set by a valid entry. When the feature is off it fires Reset and returns
    /// false, so the caller can stop its work.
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
        // The caller's format is passed in as an argument, not as the format string, so its
        // placeholders survive. For example, Error("bad {0}", 5) in class Foo hands "State
        // Machine: Foo: bad {0}" and 5 to CruiseShipManager.Error.
        CruiseShipManager.Error(string.Format("State Machine: {0}: {1}", GetType().Name, format), args);
    }

    protected void Log(string format, params object[] args)
    {
        CruiseShipManager.Log(string.Format("State Machine: {0}: {1}", GetType().Name, format), args);
    }
}
