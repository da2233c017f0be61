/*
 * Pairs an order schema id with an expression for its percent chance; ProtoOrderboard holds these
 * in orderSchemaSources.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoOrderSchemaSource
{
	public ProtoOrderSchemaSource ()
	{
	}
	
	[ProtoMember(1, IsRequired = false)]
	public string schemaId { get; set; }
	
	[ProtoMember(2, IsRequired = false)]
	public ProtoExpression percentChanceExpression { get; set; }
}
