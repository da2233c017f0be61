/*
 * Protobuf-net ProtoData record of global game-of-chance settings: optional float leaderboard
 * search ranges, required special items keyed by string, and required credit packages. The outer
 * class and each nested contract number their tags through their own private Fields enum, so tags
 * restart at 1 in every class.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract()]
[ProtoDerivedFromData(251, typeof(ProtoData))]
public class ProtoGameOfChanceGlobalSettings : ProtoData
{
	private enum Fields
	{
		LEADERBOARD_SEARCH_RANGES = 1,
		SPECIAL_ITEMS = 2,
		CREDIT_PACKAGES = 3,
		
		LAST
	}
	
	/// <summary>
	/// Public constant id string; nothing in this class reads it.
	/// </summary>
	public const string GLOBAL_SETTINGS_PROTO_ID = "game_of_chance_global_settings";
	
	[ProtoContract]
	public class Range
	{
		private enum Fields
		{
			MIN = 1,
			MAX = 2,

			LAST
		}

		[ProtoMember((int)Fields.MIN, IsRequired = true)] public float min;
		[ProtoMember((int)Fields.MAX, IsRequired = true)] public float max;
	}
	
	[ProtoContract]
	public class SpecialItem
	{
		private enum Fields
		{
			MIN_AMOUNT_TO_BE_SPECIAL = 1,
			LEADERBOARD_ITEM_VALUE = 2,

			LAST
		}

		[ProtoMember((int)Fields.MIN_AMOUNT_TO_BE_SPECIAL, IsRequired = true)] public int minRequiredAmount;
		[ProtoMember((int)Fields.LEADERBOARD_ITEM_VALUE, IsRequired = true)] public int leaderboardItemValue;
	}

	[ProtoContract]
	public class CreditPackage
	{
		private enum Fields
		{
			PRICE = 1,
			CREDIT_AMOUNT = 2,
			
			LAST
		}

		/// <summary>
		/// Maps a string key to an integer amount; protobuf-net writes a dictionary as repeated
		/// key-value pairs.
		/// </summary>
		[ProtoMember((int)Fields.PRICE, IsRequired = true)]
		public Dictionary<string, int> price;
		
		[ProtoMember((int)Fields.CREDIT_AMOUNT, IsRequired = true)]
		public int creditAmount;
	}

	[ProtoMember((int)Fields.LEADERBOARD_SEARCH_RANGES, IsRequired = false)]
	public List<Range> leaderboardSearchRanges;
	
	[ProtoMember((int)Fields.SPECIAL_ITEMS, IsRequired = true)]
	public Dictionary<string, SpecialItem> specialItems;
	
	[ProtoMember((int)Fields.CREDIT_PACKAGES, IsRequired = true)]
	public List<CreditPackage> creditPackages;
}
