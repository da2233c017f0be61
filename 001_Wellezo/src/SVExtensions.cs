/// <summary>Checks on strings that read as words.</summary>
public static class SVExtensions
{
	public static bool IsNotNullOrEmpty(this string value)
	{
		return !string.IsNullOrEmpty(value);
	}

	public static bool IsNullOrEmpty(this string value)
	{
		return string.IsNullOrEmpty(value);
	}
}
