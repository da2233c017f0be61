namespace Wellezo.Core.Util
{
	/// <summary>The outcome of an operation: successful, or failed with its error.</summary>
	public class Result
	{
		protected ErrorInfo error;

		public Result()
		{
		}

		public Result(ErrorInfo error)
		{
			this.error = error;
		}

		public bool IsSuccessful { get { return error == null; } }

		public ErrorInfo ErrorInfo { get { return error; } }

		/// <summary>Whether it succeeded, without claiming the error as handled.</summary>
		public bool PeekSuccessful()
		{
			return error == null;
		}

		public override string ToString()
		{
			return IsSuccessful ? "Success" : "Failure: " + error;
		}
	}

	/// <summary>An outcome whose failures carry an error value of type TError.</summary>
	public class Result<TError> : Result
	{
		public Result()
		{
		}

		public Result(ErrorInfo<TError> error) : base(error)
		{
		}

		public new ErrorInfo<TError> ErrorInfo { get { return (ErrorInfo<TError>)error; } }
	}

	/// <summary>An outcome that carries a value when it succeeds and an error value of type TError when it fails.</summary>
	public class Result<TValue, TError> : Result<TError>
	{
		public Result(TValue value)
		{
			Value = value;
		}

		public Result(ErrorInfo<TError> error) : base(error)
		{
		}

		public TValue Value { get; private set; }
	}
}
