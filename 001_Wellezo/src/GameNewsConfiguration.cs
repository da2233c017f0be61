/*
 * Builds a news configuration from a parsed dictionary, with fallbacks of -1 for version and empty
 * for id, and turns each entry of the "banners" dictionary into a banner configuration.
 */
using System;
using System.Collections.Generic;

public class GameNewsConfiguration
{
	public int Version;
	public string Id;
	public List<YellowboxConfiguration> YellowBoxConfigs = new List<YellowboxConfiguration>();
	
	public GameNewsConfiguration(Dictionary<string, object> data)
	{
		Version = data.GetOrDefault("version", -1);
		Id = data.GetOrDefault("id", string.Empty);
		Dictionary<string, object>  yellowBoxes  = data.GetDictionary("banners");
		if (yellowBoxes != null)
		{
			foreach (KeyValuePair<string, object> kvp in yellowBoxes)
			{
				var config = new YellowboxConfiguration(yellowBoxes[kvp.Key] as Dictionary<string, object>);
				// The banner's constructor leaves Id unset, so the dictionary key becomes its Id.
				config.Id = kvp.Key;
				YellowBoxConfigs.Add(config);
			}
		}
	}
}
