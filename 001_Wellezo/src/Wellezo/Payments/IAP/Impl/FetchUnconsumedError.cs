/*
 * Mixes negative request errors with the values 1 and 403; no member is 0.
 */
namespace Wellezo.Payments.IAP.Impl
{
    public enum FetchUnconsumedError
    {
        RequestFailed = -2100,
        EmptyResponse = -2110,
        InvalidResponse = -2120,
        NoUserAuth = 1,
        UnsupportedStore = 403,
    }
}
