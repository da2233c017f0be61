/*
 * Track call with a type name that serializes its own data to a string.
 */
namespace Wellezo.Dravalin.Services.Track
{
    public interface ITrackCall
    {
        string TrackType { get; }
        string SerializeData();
    }
}
