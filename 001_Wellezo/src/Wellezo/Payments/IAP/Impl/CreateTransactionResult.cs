/*
 * Transaction outcomes at HTTP status values, except NoUserAuth at 1.
 */
namespace Wellezo.Payments.IAP.Impl
{
    public enum CreateTransactionResult
    {
        NoUserAuth = 1,
        Successful = 200,
        Pending = 202,
        InvalidTransaction = 428,
        NetworkFailure = 500,
    }
}
