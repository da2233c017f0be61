/*
 * Three-valued flag; False is 0, so the default is False, not Unknown.
 */
namespace Wellezo.Core.Platform
{
	public enum TriState
	{
		False,
		True,
		Unknown
	}
}
