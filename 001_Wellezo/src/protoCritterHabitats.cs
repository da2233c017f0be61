/*
 * Data for habitat levels and habitat feeding, plus the weighted roll that picks which critter a
 * feed yields. The weight expressions are evaluated once into a cached dictionary. RollForCritter,
 * the sorting helpers and getTotalWeights all share that cache until ResetWeights clears it.
 * RollForCritter first filters critters by database lookup, habitat level and an optional filter
 * expression. It then scales a FullCycle draw onto the filtered weight total and walks the ids in
 * sorted order, adding up weights until the draw is reached.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

[ProtoContract]
public class ProtoCritterHabitatLevel
{
	[ProtoMember(1, IsRequired = false)] public int xp; 
	[ProtoMember(2, IsRequired = false)] public string rewardLocKey; 
	[ProtoMember(3, IsRequired = false)] public string rewardIcon; 
	[ProtoMember(4, IsRequired = false), ProtoIdReferenceValidator(typeof(ProtoLootTable), true)] public string bonusLootTable; 
}

[ProtoContract]
public class ProtoCritterHabitatFeed
{
	[ProtoMember(1, IsRequired = false)] public int waitTime; 
	[ProtoMember(2, IsRequired = false)] public Dictionary<string, ProtoExpression> critterWeightExpressions; 
	[ProtoMember(3, IsRequired = false)] public Dictionary<string, ProtoExpression> critterFilterExpressions;
	[ProtoMember(4, IsRequired = false)] public string[] uiCritters { get; set; }
	[ProtoMember(5, IsRequired = false)] public int uiPhotos;

	/// <summary>
	/// Cache that is filled lazily. It keeps its old values, even if the expressions would now
	/// evaluate differently, until ResetWeights sets it back to null.
	/// </summary>
	private Dictionary<string, float> _critterWeights = null;

	public Dictionary<string, float> CritterWeights
	{
		get
		{
			if (_critterWeights == null)
			{
				_critterWeights = new Dictionary<string, float>();
				foreach (KeyValuePair<string, ProtoExpression> pair in critterWeightExpressions)
				{
					// EvaluateOrDefault is called with 0 as the fallback. Any critter whose weight
					// is 0 is skipped during the roll walk and dropped by GetCrittersByWeight.
					_critterWeights[pair.Key] = pair.Value.EvaluateOrDefault(0f);
				}
			}

			return _critterWeights;
		}
	}

	public void ResetWeights()
	{
		_critterWeights = null;
	}

	/// <summary>
	/// Sums every cached weight, including critters that RollForCritter would filter out, so this
	/// total can be larger than the total a roll uses.
	/// </summary>
	public float getTotalWeights()
	{
		float totalWeights = 0;

		foreach (float weight in CritterWeights.Values)
		{
			totalWeights += weight;
		}

		return totalWeights;
	}

	public string RollForCritter(FullCycle fullCycle, CritterHabitat habitat)
	{
		List<string> filteredCritters = new List<string>();
		
		float totalWeight = 0;
		foreach (KeyValuePair<string, float> critterWeight in CritterWeights)
		{
			ProtoCritter proto = SVProtoDatabase.GetDataByTypeAndId<ProtoCritter>(critterWeight.Key);
			if (proto == null)
			{
				SVDebugLog.SplunkLog("ProtoCritterHabitatFeed.RollForCritter critterWeight.Key=" + critterWeight.Key + " ID NOT FOUND");
				continue;
			}
			
			// Remove critters we cannot request yet
			if (proto.habitatLevelRequired > habitat.Level)
				continue;

			ProtoExpression critterFilter;
			if (critterFilterExpressions != null && critterFilterExpressions.TryGetValue(critterWeight.Key, out critterFilter)) // We have a filter for this critter so make sure it is passing
			{
				if (!critterFilter.EvaluateOrDefault(true))
					continue;
			}

			totalWeight += critterWeight.Value;
			filteredCritters.Add(critterWeight.Key);
		}

		int numeratorInt = fullCycle.NextInt(1);
		float numerator = (float) numeratorInt;

		// Get the weight for the roll
		float ratio = numerator / (float) fullCycle.num;
		float rolledWeight = totalWeight * ratio;
		if (rolledWeight > totalWeight)
		{
			SVDebugLog.SplunkLog("ProtoCritterHabitatFeed.RollForCritter rolledWeight=" + rolledWeight + " > totalWeight=" + totalWeight + " Setting rolledWeight=totalWeight");
			rolledWeight = totalWeight;
		}

		// Sorting by id makes the walk order independent of dictionary order, so the same draw
		// always maps to the same critter.
		filteredCritters.Sort();

		float iterativeWeight = 0;
		foreach (string critterId in filteredCritters)
		{
			float weight = CritterWeights[critterId];
			if (weight <= 0)
				continue;

			iterativeWeight += weight;

			// Example: with sorted weights a=10 and b=40 and rolledWeight 15, the sum reaches 10
			// after a and 50 after b, so b is returned. A rolledWeight of 0 returns the first
			// critter with a positive weight.
			if (iterativeWeight >= rolledWeight)
				return critterId;
		}

		SVDebugLog.SplunkLog("ProtoCritterHabitatFeed.RollForCritter no critter found  rolledWeight=" + rolledWeight + " iterativeWeight=" + iterativeWeight + " totalWeight=" + totalWeight + "  Returning last sorted critterId");
		// Reached only when the running sum never meets rolledWeight, for example when every
		// filtered weight is 0 or below.
		return filteredCritters.Last(); // Failsafe
	}

	public ProtoCritter[] GetUICritters()
	{
		// The result keeps the same length and positions as uiCritters.
		ProtoCritter[] protos = new ProtoCritter[uiCritters.Length];

		for (int i = 0; i < protos.Length; i++)
		{
			// Entries marked "random" are left null in the result rather than looked up.
			if (uiCritters [i] == "random")
				continue;

			protos [i] = SVProtoDatabase.GetDataByTypeAndId<ProtoCritter>(uiCritters [i]);
		}

		return protos;
	}

	public ProtoCritter[] GetCrittersByWeight()
	{
		// Sort the names by critter weight
		List<string> crittersNames = new List<string>(CritterWeights.Keys);

		List<string> critterNamesWithNoWeight = new List<string>();
		foreach (string critterName in crittersNames)
		{
			// Only weights of exactly 0 are removed. Negative weights stay in the list and sort
			// last.
			if (CritterWeights [critterName] == 0) // remove any with a weight of zero
				critterNamesWithNoWeight.Add(critterName);
		}
		
		foreach (string critterNameWithNoWeight in critterNamesWithNoWeight)
		{
			crittersNames.Remove(critterNameWithNoWeight);
		}
				
		crittersNames.Sort(CompareCritterWeights);

		ProtoCritter[] protos = new ProtoCritter[crittersNames.Count];

		int index = 0;
		foreach (string critterName in crittersNames)
		{
			protos [index] = SVProtoDatabase.GetDataByTypeAndId<ProtoCritter>(critterName);
			index++;
		}

		return protos;
	}

	public int CompareCritterWeights(string critterA , string critterB)
	{
		// Orders critters by weight, highest first. For A=5 and B=8, f is 3 and the result 1 puts
		// A after B. Equal weights return 0.
		float f = CritterWeights[critterB] - CritterWeights [critterA];
		return (f > 0) ? 1 : ( (f < 0) ? -1 : 0 );
	}
}
