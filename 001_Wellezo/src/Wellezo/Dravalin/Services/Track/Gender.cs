/*
 * Gender values; Male is 0, so an unset field reads Male.
 */
using Wellezo.Core.Util;
using Wellezo.Dravalin.Utility;

namespace Wellezo.Dravalin.Services.Track
{
    public enum Gender
    {
        Male,
        Female,
        Unknown
    }
    
}
