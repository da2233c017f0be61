/*
 * Economy kinds as int; MixedSpend follows at 2.
 */
namespace Wellezo.Metrics.Analytics
{
	public enum GameEconomy : int
	{
		Free, // Genesis == 0
		Paid, // Genesis == 1
		MixedSpend
	}
}
