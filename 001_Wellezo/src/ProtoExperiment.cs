/*
 * Experiment record: an int defaultValue plus the fetchFromServer flag, in fields 2 and 3.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoExperiment : ProtoData
{
	[ProtoMember(2, IsRequired=false)]
	public int defaultValue { get; set; }

	[ProtoMember(3, IsRequired=false)]
	public bool fetchFromServer { get; set; }
}
