/*
 * Android store choice; GooglePlay is 0 and the default.
 */
namespace Wellezo.Payments.IAP
{
    public enum AndroidStore
    {
        GooglePlay,
        Amazon,
    }
}
