using System.Collections.Generic;

namespace Wellezo.Core.Util
{
	/// <summary>A read-only view of a dictionary, as the SDK's older interfaces hand it out.</summary>
	public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
	{
		public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
		{
		}
	}
}
