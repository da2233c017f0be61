/*
 * Test data that holds one required unlock setting id.
 */
using ProtoBuf; 

[ProtoContract]
[ProtoDerivedFromData(291, typeof(ProtoData))]
public class ProtoCtmTestData : ProtoData
{
	[ProtoMember(2, IsRequired = true)]
	public string unlockSettingId;
}
