/*
 * Graph service failures, all negative; there is no zero or success member.
 */
namespace Wellezo.Dravalin.Services.Graph
{
    public enum GraphServiceError
    {
        Unknown = -1,
        InternalError = -2,
        PlayerIdNotFound = -3,
        NoHits = -4,
        FailedPrecondition = -5
    }
}
