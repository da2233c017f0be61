/*
 * Log output target; the exception argument is optional and defaults to null.
 */
using System;

namespace Wellezo.Core.ZLogger
{
    public interface IAppender
    {
        void WriteMessage(LogLevel level, string name, string message, Exception e = null);
    }
}
