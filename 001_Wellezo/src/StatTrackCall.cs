using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using Wellezo.Dravalin.Services.Common;
using Wellezo.Dravalin.Services.Track;

/// <summary>
/// One tracked stat: its kind ("count", "economy", "milestone" or "perf") and its fields, sent as
/// JSON.
/// </summary>
public class StatTrackCall : ITrackCall
{
	public StatTrackCall(string trackType, Dictionary<string, object> fields)
	{
		TrackType = trackType;
		Fields = fields;
	}

	public string TrackType { get; private set; }

	public Dictionary<string, object> Fields { get; private set; }

	public string SerializeData()
	{
		return Json.Serialize(Fields);
	}

	/// <summary>Writes a stat as its JSON and reads it back with its kind.</summary>
	public class Serializer : IJobSerializer<ITrackCall>
	{
		public string Serialize(ITrackCall job)
		{
			return job.SerializeData();
		}

		public ITrackCall Deserialize(string data, string additional)
		{
			var fields = Json.Deserialize(data) as Dictionary<string, object>;
			return fields == null ? null : new StatTrackCall(additional, fields);
		}
	}
}
