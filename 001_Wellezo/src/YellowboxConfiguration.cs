/*
 * Holds one banner's text fields and link, read from its dictionary by fixed keys, with an empty
 * string as each default.
 */
using System.Collections.Generic;

public class YellowboxConfiguration
{
	public string Id;
	public string Title;
	public string Body;
	public string Button;
	public string Eos;
	public string ExternalUrl;
	
	/// <summary>
	/// Id is not read here; GameNewsConfiguration sets it from the banner's key.
	/// </summary>
	public YellowboxConfiguration(Dictionary<string, object> data)
	{
		Title = data.GetOrDefault("title", string.Empty);
		Body = data.GetOrDefault("body", string.Empty);
		Button = data.GetOrDefault("button", string.Empty);
		Eos = data.GetOrDefault("eos", string.Empty);
		ExternalUrl = data.GetOrDefault("url", string.Empty);
	}
}
