/*
 * HTTP verbs for a request, valued 0 to 3 in declaration order.
 */
namespace Wellezo.Core.Net
{
	public enum WebMethod
	{
		Get,
		Post,
		Put,
		Delete
	}
}
