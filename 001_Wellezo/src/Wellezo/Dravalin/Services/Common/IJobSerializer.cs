/*
 * Converts jobs to strings and back; Deserialize also takes an extra string.
 */
namespace Wellezo.Dravalin.Services.Common
{
    public interface IJobSerializer<TJob>
    {
        string Serialize(TJob job);
        TJob Deserialize(string data, string additional);
    }
}
