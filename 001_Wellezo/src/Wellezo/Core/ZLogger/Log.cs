namespace Wellezo.Core.ZLogger
{
	/// <summary>The shared log of a type.</summary>
	public static class Log<T>
	{
		public static readonly Logger Instance = new Logger(typeof(T));

		public static void Error(System.Exception exception, string message)
		{
			Instance.Error(exception, message);
		}
	}
}
