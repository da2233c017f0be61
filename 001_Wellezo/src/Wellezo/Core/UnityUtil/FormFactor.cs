/*
 * Two form factors; Tablet is 0, so it is the default value.
 */
namespace Wellezo.Core.UnityUtil
{
	public enum FormFactor
	{
		Tablet,
		Phone
	}
}
