/*
 * Protobuf-net contract for one scripted action: a type string, a blocking flag, an optional
 * expression and up to seven string parameters. The member numbers identify fields in serialized
 * data, so changing them breaks reading existing data.
 */
using ProtoBuf;

[ProtoContract]
[ProtoActionValidator]
public class SVProtoAction
{
	[ProtoMember(1)]
	public string actionType;

	[ProtoMember(2, IsRequired=false)]
	public bool nonBlocking;

	// Optional expression object.
	[ProtoMember(3)]
	public ProtoExpression expression;

	[ProtoMember(4, IsRequired=false)]
	public string param1;

	[ProtoMember(5, IsRequired=false)]
	public string param2;

	[ProtoMember(6, IsRequired=false)]
	public string param3;
	
	[ProtoMember(7, IsRequired=false)]
	public string param4;

	[ProtoMember(8, IsRequired=false)]
	public string param5;

	[ProtoMember(9, IsRequired=false)]
	public string param6;
	
	[ProtoMember(10, IsRequired=false)]
	public string param7;

	public SVProtoAction()
	{
	}
}
