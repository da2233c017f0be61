/*
 * Payment environment; Production is 0 and the default, followed by four Smoke targets.
 */
namespace Wellezo.Payments.IAP
{
    public enum Environment
    {
        Production,
        Smoke,
        Smoke2,
        Smoke3,
        Smoke4
    }
}
