// Stand-in for UnityHTTP's URL helper (namespace HTTP): escapes a query value.
namespace HTTP
{
	public static class URL
	{
		public static string Encode(string value)
		{
			return System.Uri.EscapeDataString(value ?? string.Empty);
		}
	}
}
