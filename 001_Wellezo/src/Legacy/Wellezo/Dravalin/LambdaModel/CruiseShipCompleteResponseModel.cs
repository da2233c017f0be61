namespace Legacy.Wellezo.Dravalin.LambdaModel
{
	/// <summary>The cruise backend's answer to a completed order: the happiness it added to the club.</summary>
	public class CruiseShipCompleteResponseModel
	{
		public int AddedHappiness;
	}
}
