using UnityEngine;
using ProtoBuf;

/// leader threshold proto object 
/// which specifies the leader threshold id for any leaderboard
/// which describes the specific leaderboard notification thresholds

[ProtoContract]
[ProtoDerivedFromData(395, typeof(ProtoData))]
public class Protoleaderthreshold : ProtoData 
{ 
	[ProtoMember(2, IsRequired= false)]
	public string leaderboardId;
	
	[ProtoMember(3, IsRequired= false)]
	public ProtoExpression tierBaseValue;

	/// <summary>
	/// Multipliers are assumed to be applied to tierBaseValue one per tier; the length of this
	/// array would set the tier count.
	/// </summary>
	[ProtoMember(4, IsRequired= false)]
	public float[] tierMultipliers;
	
	[ProtoMember(5, IsRequired= false)]
	public float PersonalGoalMultiplier;

	[ProtoMember(6, IsRequired= false)]
	public float firstThresholdCheck;
	
	[ProtoMember(7, IsRequired= false)]
	public float secondThresholdCheck;
}
