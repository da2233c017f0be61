/*
 * Internal class with an empty constructor and no state or behavior.
 */
using Wellezo.Dravalin.Services.Common;
using Log = Wellezo.Dravalin.Log;

namespace Wellezo.Dravalin.Services.Graph
{
	internal class GraphInternalUtilsLog
	{
		public GraphInternalUtilsLog ()
		{	
		}
	}
	
}
