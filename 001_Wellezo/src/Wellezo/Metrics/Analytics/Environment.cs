/*
 * Analytics environment; Development is 0, so an unset value reads Development.
 */
using System;

namespace Wellezo.Metrics.Analytics
{
    public enum Environment
    {
        Development,
        Sandbox,
        Production,
    }
}
