/*
 * Defines one step of a chained, disposable trading search: it supplies query parameters, takes
 * offers, records success or failure, and yields the next search.
 */
using System.Collections.Generic;

public interface ITradingSearch : System.IDisposable
{
    string QueryId { get; }
    Dictionary<string, object> GetParams();
    void ProcessResult(TradingOffer offer);
    void SetNewNumSearch(int newNum);
    ITradingSearch Next();
    void OnSuccess();
    void OnFailure();
    bool IsComplete();
    List<TradingOffer> GetResults();
}
