/*
 * Matchmaking and co-op configuration: incentive reward settings, bucket definitions and their
 * keys, median bucket keys, fallback weights, experiment names, a member count range, and several
 * flags and timings. Every member except keyPickIncentiveKey is required, so protobuf-net writes
 * the numeric ones even when they are zero.
 */
using ProtoBuf; 

[ProtoContract]
[ProtoDerivedFromData(280, typeof(ProtoData))]
public class ProtoMatchmaking : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	public string incentivizedKeyGrantFlag;

	[ProtoMember(3, IsRequired = true)]
	public string coOpIncentiveReward;

	[ProtoMember(4, IsRequired = true)]
	public int coOpIncentiveAmount;

	[ProtoMember(5, IsRequired = true)]
	public string incentivizedkeyGrantIcon;

	[ProtoMember(6, IsRequired = true)]
	public string MADBuckets;

	[ProtoMember(7, IsRequired = true)]
	public string LoginsBuckets;

	[ProtoMember(8, IsRequired = true)]
	public string LevelBuckets;
	
	[ProtoMember(9, IsRequired = true)]
	public string masterOnOff;
	
	[ProtoMember(10, IsRequired = true)]
	public string madBucketKey;
	
	[ProtoMember(11, IsRequired = true)]
	public string loginBucketKey;
	
	[ProtoMember(12, IsRequired = true)]
	public string levelBucketKey;

	[ProtoMember(13, IsRequired = true)]
	public string timestampKey;

	[ProtoMember(14, IsRequired = true)]
	public string dataCollectionExperiment;

	/// <summary>
	/// The three median keys sit under tags 15 to 17, next to madBucketKey, loginBucketKey and
	/// levelBucketKey.
	/// </summary>
	[ProtoMember(15, IsRequired = true)]
	public string medianMadBucketKey;
	[ProtoMember(16, IsRequired = true)]
	public string medianLoginBucketKey;
	[ProtoMember(17, IsRequired = true)]
	public string medianLevelBucketKey;

	[ProtoMember(18, IsRequired = true)]
	public long alliancePlayerValuesUpdateFrequency;

	[ProtoMember(19, IsRequired = true)]
	public string coOpsFTUEID;

	[ProtoMember(20, IsRequired = true)]
	public string MADWeightFallback;

	[ProtoMember(21, IsRequired = true)]
	public string LoginsWeightFallback;

	[ProtoMember(22, IsRequired = true)]
	public string CurrentLevelWeightFallback;

	[ProtoMember(23, IsRequired = true)]
	public string coOpStateDuringRampFlag;

	[ProtoMember(24, IsRequired = true)]
	public long keyPickIncentiveCoolDown;

	/// <summary>
	/// This is the only optional member; when it is null it is left out of the serialized data.
	/// </summary>
	[ProtoMember(25, IsRequired = false)]
	public string keyPickIncentiveKey;

	[ProtoMember(26, IsRequired = true)]
	public string joinCoOpMOTDExperiment;

	/// <summary>
	/// The member limits are stored as two separate required ints, and the contract does not
	/// compare them with each other.
	/// </summary>
	[ProtoMember(27, IsRequired = true)]
	public int minimumNumberOfMembers;

	[ProtoMember(28, IsRequired = true)]
	public int maximumNumberOfMembers;

	[ProtoMember(29, IsRequired = true)]
	public string guildInviteStatus;
}
