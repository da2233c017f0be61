/*
 * Consume outcomes valued as HTTP status codes, so an int status casts directly.
 */
namespace Wellezo.Payments.IAP.Impl
{
    public enum ConsumeResult
    {
        Successful = 200,
        Failed = 500,
        Unfulfilled = 403,
        BadRequest = 422,
    }
}
