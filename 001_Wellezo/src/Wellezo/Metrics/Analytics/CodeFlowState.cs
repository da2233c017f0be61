namespace Wellezo.Metrics.Analytics
{
	/// <summary>
	/// Success takes zero and is what a default value reads as.
	/// </summary>
	public enum CodeFlowState : int
	{
		Success, // a success code path
		Failure, // a error code path
		Missing  // a paliative code path
	}
}
