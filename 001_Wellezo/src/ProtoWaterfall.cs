using System.Collections.Generic;
using ProtoBuf;

/// A proto holding all the waterfall information.
[ProtoContract]
[ProtoDerivedFromData(397, typeof(ProtoData))]
public class ProtoWaterfall : ProtoData
{
	/// Dictionary that contains settings properties of game data.
	[ProtoMember(2, IsRequired=false)]
	public Dictionary<string, ProtoWaterfallSetting> settings;

	/// <summary>
	/// Keyed by string like the other maps; null when absent.
	/// </summary>
	[ProtoMember(3, IsRequired=false)]
	public Dictionary<string, ProtoWaterfallLTA> ltaData;

	/// Dictionary that contains all information about Mini Games.
	[ProtoMember(4, IsRequired=false)]
	public Dictionary<string, ProtoWaterfallMiniGame> miniGameData;

	/// An array of Daily quests.
	[ProtoMember(5, IsRequired=false)]
	public ProtoWaterfallDailyQuest[] dailyQuestData;

	/// Dictionary list of Tunings.
	[ProtoMember(6, IsRequired=false)]
	public Dictionary<string, ProtoWaterfallTuning> tuning;
}
