/*
 * Holds the parameters of one loot request: a table name, optional heroes and boost overrides, and
 * numeric modifiers. Equals compares two requests field by field so that equal arguments can be
 * recognised.
 */
using System.Linq;
using System.Collections.Generic;

public struct LootArgs : System.IEquatable<LootArgs> {
	public string LootTableName;
	public IEnumerable<string> Heroes;
	public float POISkip;
	public int Multiple;
	public List<Boost> BoostOverrides;
	public int Dist;

	/// <summary>
	/// Initializes a new instance of the <see cref="LootArgs"/> struct.
	/// </summary>
	/// <param name="lootTableName">Loot table name.</param>
	public LootArgs(string lootTableName) {
		// Multiple and Dist start at 1, POISkip at 0, and both collections at null.
		LootTableName = lootTableName;
		Heroes = null;
		POISkip = 0.0f;
		Multiple = 1;
		BoostOverrides = null;
		Dist = 1;
	}

	public bool Equals(LootArgs otherLootArgs) {
		if (otherLootArgs.LootTableName != this.LootTableName) {
			return false;
		}
		// A null collection equals only another null one, so an empty collection and null are
		// unequal.
		if (Heroes != null && otherLootArgs.Heroes == null) {
			return false;
		}
		if (otherLootArgs.Heroes != null && Heroes == null) {
			return false;
		}

		if (Heroes != null) {
			// Count() and the loop below each enumerate Heroes. The comparison is by position, so
			// the same names in a different order are unequal.
			int status = Heroes.Count();
			if (status != otherLootArgs.Heroes.Count()) {
				return false;
			}

			var heroEnumerator = this.Heroes.GetEnumerator();
			var otherHeroEnumerator = otherLootArgs.Heroes.GetEnumerator();
			while (heroEnumerator.MoveNext() && otherHeroEnumerator.MoveNext()) {
				if (heroEnumerator.Current != otherHeroEnumerator.Current) {
					return false;
				}
			}
		}

		if (POISkip != otherLootArgs.POISkip) {
			return false;
		}
		if (Multiple != otherLootArgs.Multiple) {
			return false;
		}
		if (BoostOverrides != null && otherLootArgs.BoostOverrides == null) {
			return false;
		}
		if (otherLootArgs.BoostOverrides != null && BoostOverrides == null) {
			return false;
		}

		if (BoostOverrides != null) {
			if (BoostOverrides.Count != otherLootArgs.BoostOverrides.Count) {
				return false;
			}
			// Boosts match by id at each index alone, and no other Boost field is compared.
			for (int i = 0; i < BoostOverrides.Count; i++) {
				Boost boost = BoostOverrides[i];
				Boost otherBoost = otherLootArgs.BoostOverrides[i];
				if (boost.id != otherBoost.id) {
					return false;
				}
			}
		}
		if (Dist != otherLootArgs.Dist) {
			return false;
		}
		return true;
	}
}
