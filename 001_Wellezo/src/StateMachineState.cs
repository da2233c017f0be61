/*
 * Generic base that adapts the ISolidState callbacks to protected hooks. Entering,
 * EnteringFromStorage and Exiting each cache the context, the machine cast to
 * SolidMachine<TriggerType> and the manager looked up by the context ID. They then check context
 * and machine, and only after that call the matching Do hook, so subclasses can use those fields
 * inside hooks.
 */
using Solid.State;

public abstract class StateMachineState<TriggerType, ContextType> : StateMachineStateBase, ISolidState
    where ContextType : class, IStateMachineContext
{
    protected SolidMachine<TriggerType> _machine;
    protected ContextType _context;
    protected StateMachineManager _manager;

    /// <summary>
    /// Storage entry falls back to an error naming the concrete state type; states that can be
    /// restored override it.
    /// </summary>
    protected virtual void DoEnteringFromStorage()
    {
        LogError(string.Format("Enter from Storage: {0}", GetType().Name));
    }

    protected virtual void DoEntering()
    {
    }

    protected virtual void DoExiting()
    {
    }
        
    /// <summary>
    /// Returns false when the context or the machine field is null; the action string only labels
    /// the error message.
    /// </summary>
    protected bool isContextValid(string action)
    {
        if (_context == null)
        {
            LogError("Context not set for " + action);
            return false;
        }

        if (_machine == null)
        {
            LogError("State Machine not set for " + action);
            return false;
        }

        return true;
    }

    /// <see cref="ISolidState"/>
    /// 
    public void EnteringFromStorage(object context)
    {
        _context = context as ContextType;
        _machine = _context.Machine as SolidMachine<TriggerType>;
        _manager = StateMachineManager.GetManager(_context.ID);

        if (!isContextValid("EnteringFromStorage"))
        {
            return;
        }

        DoEnteringFromStorage();
    }

    /// <see cref="ISolidState"/>
    /// 
    public void Entering(object context)
    {
        _context = context as ContextType;
        _machine = _context.Machine as SolidMachine<TriggerType>;
        _manager = StateMachineManager.GetManager(_context.ID);

        if (!isContextValid("Entering"))
        {
            return;
        }

        DoEntering();
    }

    /// <see cref="ISolidState"/>
    /// 
    public void Exiting(object context)
    {
        _context = context as ContextType;
        _machine = _context.Machine as SolidMachine<TriggerType>;
        _manager = StateMachineManager.GetManager(_context.ID);

        if (!isContextValid("Exiting"))
        {
            return;
        }

        DoExiting();
    }

    protected void LogError(string message)
    {
    }
}
