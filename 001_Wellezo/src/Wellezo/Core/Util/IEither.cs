/*
 * Holds a value of one of two types. Match takes one handler per side, and each handler receives
 * that side's value.
 */
using System;

namespace Wellezo.Core.Util
{
    public interface IEither<TLeft, TRight>
    {
        TOut Match<TOut>(Func<TLeft, TOut> funcLeft, Func<TRight, TOut> funcRight);
        void Match(Action<TLeft> actionLeft, Action<TRight> actionRight);
    }
}
