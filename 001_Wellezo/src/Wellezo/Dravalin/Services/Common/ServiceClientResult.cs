/*
 * Packages the outcome of a web service call as either a typed response value or a transport
 * error, each case keeping the request and response and a retry flag. The success constructor
 * passes nothing to the base result explicitly. The two error constructors give the base an error,
 * either built here from a TransportError with optional message and inner error, or passed in
 * ready-made.
 */
using Wellezo.Core.Net;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Common
{
	public class ServiceClientResult<T> : Result<WebErrorInfo<TransportError>>
	{
		public ServiceClientResult(T responseValue, IWebRequest request, IWebResponse response)
		{
	        this.ResponseValue = responseValue;
	        this.Request = request;
	        this.Response = response;
			// A success is never marked retryable.
			this.IsRetryable = false;
		}

		public ServiceClientResult(TransportError error, IWebRequest request, IWebResponse response,
			string errorMessage = null, ErrorInfo innerError = null, bool isRetryable = false)
			: base (new ErrorInfo<WebErrorInfo<TransportError>>(
				new WebErrorInfo<TransportError>(error, request, response), errorMessage, innerError))
		{
	        // ResponseValue is not set here, so it keeps the default value of T.
	        this.Request = request;
	        this.Response = response;
			this.IsRetryable = isRetryable;
		}
		
		public ServiceClientResult(ErrorInfo<WebErrorInfo<TransportError>> error, IWebRequest request, IWebResponse response, bool isRetryable = false)
			: base(error)
		{
			this.Request = request;
			this.Response = response;
			this.IsRetryable = isRetryable;
		}

		public T ResponseValue { get; private set; }
		public IWebRequest Request { get; private set; }
		public IWebResponse Response { get; private set; }
		public bool IsRetryable { get; private set; }

		public override string ToString ()
		{
			// PeekSuccessful chooses the branch, and the error branch prints the base class's
			// error field.
			return this.PeekSuccessful () ?
				string.Format ("Success: ResponseValue={0}, Request={1}, Response={2}, IsRetryable={3}",
					this.ResponseValue, this.Request, this.Response, this.IsRetryable) :
                string.Format ("Error: Info={0}, Request={1}, Response={2}, IsRetryable={3}", this.error, this.Request, this.Response, this.IsRetryable);
		}
	}
}
