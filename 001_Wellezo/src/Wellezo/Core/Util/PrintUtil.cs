using System.Collections;
using System.Text;

namespace Wellezo.Core.Util
{
	/// <summary>Text of collections for logs: "[a, b]", a dictionary's entries as "key=value", "null" for none.</summary>
	public static class PrintUtil
	{
		public static string CollectionToString(IEnumerable collection)
		{
			if (collection == null)
			{
				return "null";
			}
			var builder = new StringBuilder("[");
			foreach (object item in collection)
			{
				if (builder.Length > 1)
				{
					builder.Append(", ");
				}
				builder.Append(item is DictionaryEntry entry ? entry.Key + "=" + entry.Value : item is IEnumerable && !(item is string) ? CollectionToString((IEnumerable)item) : item);
			}
			return builder.Append(']').ToString();
		}
	}
}
