using System.Collections.Generic;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>An answer the store's plug-in calls back with: its fields by name.</summary>
	public class PluginCallbackResult
	{
		public PluginCallbackResult(Dictionary<string, object> data)
		{
			Data = data;
		}

		public Dictionary<string, object> Data { get; private set; }

		public string GetString(string key)
		{
			return CollectionsUtil.GetString(Data, key);
		}
	}
}
