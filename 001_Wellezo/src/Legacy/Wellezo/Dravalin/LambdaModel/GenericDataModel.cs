namespace Legacy.Wellezo.Dravalin.LambdaModel
{
	/// <summary>The answer of a backend function that sends back no data of its own: only its result.</summary>
	public class GenericDataModel
	{
		public enum Result
		{
			SUCCESS,
			FAILURE
		}
	}
}
