/// <summary>
/// How the forced tool use ended.
/// </summary>
public static class ToolFlow
{
	/// <summary>The tool closed before it was used on its object.</summary>
	public static bool onPrematureToolEnd;
}
