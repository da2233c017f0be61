/*
 * Base for states that store the entry context cast to T and hand entering and exiting to subclass
 * hooks; restoring from storage enters the same way.
 */
using System;
using Solid.State;

namespace Solid
{


    public class CommonContext<T>
    {
        public SolidMachine<T> Machine;
    }

    public abstract class CommonStateBase<T> : ISolidState where T : class
    {
        protected T _context;


        protected abstract void DoEntering();
        protected abstract void DoExiting();

        public void EnteringFromStorage(object context)
        {
            Entering(context);
        }


        public void Entering(object context)
        {
            // A context of another type leaves _context null instead of throwing.
            _context = context as T;
            try
            {
                DoEntering();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public void Exiting(object context)
        {
            DoExiting();
        }

    }
}
