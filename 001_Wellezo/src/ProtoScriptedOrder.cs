/*
 * Describes one scripted order entry: sequence id, tasks and rewards stored as plain strings, a
 * recipient id, and rushed seconds; ProtoOrderboard holds these in scriptedOrderSequences.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoScriptedOrder
{
	public ProtoScriptedOrder ()
	{
	}

	[ProtoMember(1, IsRequired = false)]
	public string sequenceId { get; set; }

	[ProtoMember(2, IsRequired = false)]
	public string tasks { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public string rewards { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public string recipientId { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public int rushedTimeSeconds { get; set; }
}
