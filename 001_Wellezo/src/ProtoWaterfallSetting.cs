using ProtoBuf;

/// A proto for waterfall settings.
[ProtoContract]
[ProtoDerivedFromData(398, typeof(ProtoData))]
public class ProtoWaterfallSetting : ProtoData
{
    /// A proto expression that defines the value of a string, this can be numbers or bool.
	[ProtoMember(2, IsRequired=false)]
	public ProtoExpression stringValue;

    /// Setting ID.
	[ProtoMember(3, IsRequired=false)]
	public string settingId;
}
