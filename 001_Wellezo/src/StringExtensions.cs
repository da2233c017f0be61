/// <summary>Checks on strings that read as words.</summary>
public static class StringExtensions
{
	public static bool IsNotNullOrEmpty(this string value)
	{
		return !string.IsNullOrEmpty(value);
	}
}
