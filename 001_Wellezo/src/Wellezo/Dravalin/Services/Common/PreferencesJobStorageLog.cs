/*
 * Declares an internal class with only an empty public constructor.
 */
using Wellezo.Core.Logging;

namespace Wellezo.Dravalin.Services.Common
{
	class PreferencesJobStorageLog
	{
		public PreferencesJobStorageLog()
		{
		}
	}
}
