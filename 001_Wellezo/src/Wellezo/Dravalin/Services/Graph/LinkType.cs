/*
 * Link kinds valued 0 to 3; Follow is 0 and the default.
 */
namespace Wellezo.Dravalin.Services.Graph
{
    public enum LinkType
    {
        Follow = 0,
        Likes = 1,
        Knows = 2,
        Contact = 3
    }
}
