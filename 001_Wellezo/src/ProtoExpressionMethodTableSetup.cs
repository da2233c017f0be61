using System;
/// <summary>
/// Generate a method table for ProtoExpressions.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class ProtoExpressionMethodTableSetup : Attribute
{
	/// <summary>
	/// Marks methods that register entries in the ProtoExpression method table.
	/// </summary>
	public ProtoExpressionMethodTableSetup()
	{
	}
}
