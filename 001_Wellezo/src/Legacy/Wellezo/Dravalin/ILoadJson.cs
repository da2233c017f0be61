namespace Legacy.Wellezo.Dravalin
{
	/// <summary>A data model that reads itself from a service's parsed JSON (dictionaries, lists and values).</summary>
	public interface ILoadJson
	{
		/// <summary>Reads the model; false when the JSON is not the model's shape.</summary>
		bool LoadJson(object json);
	}
}
