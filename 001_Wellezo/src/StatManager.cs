using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Wellezo.Dravalin.Services.Log;
using Wellezo.Dravalin.Services.Track;

/// <summary>
/// Tracks what the player does, as stats named by their taxonomy (counter, kingdom, phylum, class,
/// family, genus), and hands each to the tracking service; it also owns the log service that
/// SVDebugLog writes to. The services send in batches and once a minute, and everything waiting is
/// sent when the game quits.
/// </summary>
public class StatManager : MonoBehaviour
{
	public const string TrackStorageFile = "track_calls";
	public const float SendIntervalSeconds = 60f;

	private readonly Dictionary<string, long> _perfStarts = new Dictionary<string, long>();
	private float _nextSend = SendIntervalSeconds;

	public static StatManager Instance { get; private set; }

	public BatchedTrackServiceBase TrackService { get; private set; }

	public LogService LogService { get; private set; }

	private void Awake()
	{
		Instance = this;
		ServiceEndpoint endpoint = SVGameManager.Instance != null ? SVGameManager.Instance.Server.Services : new ServiceEndpoint();
		TrackService = new BatchedTrackServiceBase(new TrackCallStorage(TrackStorageFile, new StatTrackCall.Serializer()), endpoint, new BatcherSettings(50, 1000));
		LogService = new LogService(endpoint, new BatcherSettings(20, 500));
	}

	private void Update()
	{
		if (Time.time >= _nextSend)
		{
			_nextSend += SendIntervalSeconds;
			TrackService.SendImmediately();
			LogService.Flush();
		}
	}

	private void OnApplicationQuit()
	{
		TrackService.SendImmediately();
		LogService.Flush();
	}

	private void OnDestroy()
	{
		TrackService.Dispose();
		LogService.Dispose();
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void Track(string type, Dictionary<string, object> fields)
	{
		foreach (string key in new List<string>(fields.Keys))
		{
			if (fields[key] == null)
			{
				fields.Remove(key);
			}
		}
		TrackService.Track(new StatTrackCall(type, fields));
	}

	private static Dictionary<string, object> Taxonomy(string counter, string kingdom, string phylum, string cls, string family, string genus)
	{
		return new Dictionary<string, object>
		{
			{ "counter", counter }, { "kingdom", kingdom }, { "phylum", phylum }, { "class", cls }, { "family", family }, { "genus", genus }
		};
	}

	/// <summary>Counts one of the stat.</summary>
	public void TrackCount(string counter, string kingdom, string phylum = null, string cls = null, string family = null, string genus = null)
	{
		TrackCount(counter, kingdom, phylum, cls, family, genus, 1);
	}

	public void TrackCount(string counter, string kingdom, long value)
	{
		TrackCount(counter, kingdom, null, null, null, null, value);
	}

	public void TrackCount(string counter, string kingdom, string phylum, long value)
	{
		TrackCount(counter, kingdom, phylum, null, null, null, value);
	}

	public void TrackCount(string counter, string kingdom, string phylum, string cls, long value)
	{
		TrackCount(counter, kingdom, phylum, cls, null, null, value);
	}

	public void TrackCount(string counter, string kingdom, string phylum, string cls, string family, long value)
	{
		TrackCount(counter, kingdom, phylum, cls, family, null, value);
	}

	/// <summary>Counts value of the stat.</summary>
	public void TrackCount(string counter, string kingdom, string phylum, string cls, string family, string genus, long value)
	{
		Dictionary<string, object> fields = Taxonomy(counter, kingdom, phylum, cls, family, genus);
		fields["value"] = value;
		Track("count", fields);
	}

	/// <summary>Tracks an amount of a currency or item flowing in ("inflow") or out ("outflow").</summary>
	public void TrackEconomy(long amount, string currency, string flow, string kingdom, string phylum = null, string cls = null, string family = null)
	{
		Dictionary<string, object> fields = Taxonomy(null, kingdom, phylum, cls, family, null);
		fields["amount"] = amount;
		fields["currency"] = currency;
		fields["flow"] = flow;
		Track("economy", fields);
	}

	public void TrackMilestone(string milestone, string value)
	{
		Track("milestone", new Dictionary<string, object> { { "milestone", milestone }, { "value", value } });
	}

	/// <summary>Starts timing the named operation (again, if it was already being timed).</summary>
	public void InitTrackPerf(string name)
	{
		_perfStarts[name] = SVTime.CurrentUnixMS();
	}

	/// <summary>Tracks how long the named operation took since InitTrackPerf; nothing when it was not started.</summary>
	public void CompleteTrackPerf(string name)
	{
		long start;
		if (!_perfStarts.TryGetValue(name, out start))
		{
			return;
		}
		_perfStarts.Remove(name);
		Track("perf", new Dictionary<string, object> { { "name", name }, { "milliseconds", SVTime.CurrentUnixMS() - start } });
	}
}
