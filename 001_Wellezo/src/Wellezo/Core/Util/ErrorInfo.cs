using System;

namespace Wellezo.Core.Util
{
	/// <summary>Why something failed: a message, the error it came from and the exception, if any.</summary>
	public class ErrorInfo
	{
		public ErrorInfo(string message = null, ErrorInfo inner = null, Exception exception = null)
		{
			Message = message;
			Inner = inner;
			Exception = exception;
		}

		public string Message { get; private set; }

		public ErrorInfo Inner { get; private set; }

		public Exception Exception { get; private set; }

		public override string ToString()
		{
			return Message + (Inner == null ? string.Empty : " <- " + Inner) + (Exception == null ? string.Empty : " (" + Exception.Message + ")");
		}
	}

	/// <summary>A failure with the error value that names it.</summary>
	public class ErrorInfo<T> : ErrorInfo
	{
		public ErrorInfo(T error, string message = null, ErrorInfo inner = null, Exception exception = null) : base(message, inner, exception)
		{
			Error = error;
		}

		public T Error { get; private set; }

		public override string ToString()
		{
			return Error + ": " + base.ToString();
		}
	}
}
