/*
 * Named metric that can turn itself into a JSON-ready dictionary.
 */
using System.Collections.Generic;

namespace Wellezo.Dravalin.Services.Log
{
    public interface IPerformanceMetric
    {
        string Metric { get; }
        Dictionary<string, object> ToJson();
    }
}
