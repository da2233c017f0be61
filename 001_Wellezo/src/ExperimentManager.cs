using System;
using System.Collections;
using System.Collections.Generic;
using GameServerStandIn;

/// <summary>
/// The player's A/B experiment variants. Every experiment of the game data (ProtoExperiment) has
/// its default variant; one that is fetched from the server takes the variant the server assigns.
/// Its startup initializer assigns the variants, applies the server's value overrides to the game
/// data, and then raises ExperimentsInitialized.
/// </summary>
public abstract class ExperimentManager : SVExperimentManagerBase
{
	private readonly Dictionary<string, int> _variants = new Dictionary<string, int>();

	public event Action ExperimentsInitialized;

	public bool IsInitialized { get; private set; }

	protected virtual void Awake()
	{
		SVStartupManager.AddInitializer(InitializeExperiments);
	}

	private IEnumerator InitializeExperiments()
	{
		GameServer server = SVGameManager.Instance == null ? null : SVGameManager.Instance.Server;
		_variants.Clear();
		foreach (ProtoExperiment experiment in SVProtoDatabase.GetDataByType<ProtoExperiment>(true).Values)
		{
			int assigned;
			_variants[experiment.id] = experiment.fetchFromServer && server != null && server.ExperimentVariants.TryGetValue(experiment.id, out assigned) ? assigned : experiment.defaultValue;
		}
		GameExperimentOverrideManager.Initialize();
		if (server != null && server.ValueOverrides.Count > 0)
		{
			foreach (string[] valueOverride in server.ValueOverrides)
			{
				RaiseOverrideValue(valueOverride[0], valueOverride[1], valueOverride[2]);
			}
			RaiseNewExperimentOverrides();
		}
		IsInitialized = true;
		ExperimentsInitialized?.Invoke();
		yield break;
	}

	/// <summary>The player's variant of the experiment; 0 (control) for an experiment the data does not have.</summary>
	public int GetExperimentVariantAsInt(string experimentId)
	{
		int variant;
		return experimentId != null && _variants.TryGetValue(experimentId, out variant) ? variant : 0;
	}
}
