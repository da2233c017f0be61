/*
 * Device form factor; Unknown is 0, so an unset field reads Unknown.
 */
namespace Wellezo.Core.Platform
{
	public enum FormFactor
	{
		Unknown,
		Tablet,
		Phone,
		Desktop,
		NoValue
	}
}
