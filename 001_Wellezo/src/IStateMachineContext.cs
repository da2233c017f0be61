/*
 * Defines what a state machine context supplies: a machine object, an id, a manager, proto data, a
 * stats genus string, a feature-enabled check, blob save and restore, and a dialog string.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IStateMachineContext
{
	// Core Functionality
	object Machine { get; set; } 
	string ID { get; set; }
	StateMachineManager Manager { get; set; }

	// Data
	ProtoData Data { get; set; }

	// Helpers
	string GetStatsGenus();
	bool IsFeatureEnabled();

    BlobSaveDictionary GetBlobDataToSave();
    void RestoreFromBlobData(Dictionary<string, object> savedData);

	string Dialog { get; }
}
