/*
 * Transport outcome: None is 1 and failures are negative, so 0 is no member.
 */
namespace Wellezo.Dravalin.Services.Common
{
    public enum TransportError
    {
        None = 1,
        Unknown = -1,
        InternalError = -2,
        CouldNotSerializeRequest = -3,
        CouldNotDeserializeResponse = -4,
        Timeout = -5,
        PreconditionFailed = -6
    }
}
